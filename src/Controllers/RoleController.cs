/*
 * Serves the role administration screens: it creates, renames, lists and deletes roles together
 * with the menus granted to them, and it has two helpers that write SQL insert scripts of
 * controller actions to the file named by the ActionScriptFile app setting. The add and edit posts
 * receive the checked menus as a comma-separated list of "appID_menuID" pairs. App ID 0 becomes
 * the PLATFORM app code, and any other ID is looked up as a shop whose Code is stored as the
 * RoleMenu's AppCode. The menu-tree actions return raw HTML whose child checkbox ids end in that
 * same "appID_menuID" pair, with 0 used for platform menus. They pre-check a child when a RoleMenu
 * exists for the role and app code, and a parent when IsAllCheck finds every child granted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MIDENIA.MetaData.Security.Model;
using MIDENIA.Service.Security.Services;
using MIDENIA.Service.Security.Services.Interfaces;
using MIDENIA.Service.Security.Repositories;
using MIDENIA.App.BMC.UI.Infrastructure;
using System.Data;
using System.Text;
using MIDENIA.Service.Market.Services;
using MIDENIA.MetaData.Market.Model;
using MIDENIA.Framework.Web.Mvc;
using System.IO;

namespace MIDENIA.App.BMC.UI.Controllers
{
    /// <summary>
    /// Keeps no fields of its own; each action creates the services and repositories it calls, so
    /// no data carries over between actions.
    /// </summary>
    public class RoleController : AuthorizedController
    {
        /// <summary>
        /// Loads the assembly at the server path given by the ReflectAssembly app setting. For
        /// every non-abstract Controller type, ordered by full name, it takes the public instance
        /// methods the type declares itself, so inherited and property accessor methods are left
        /// out. It writes one insert line per method to the script file and then renders the
        /// default view; nothing is written to the database.
        /// </summary>
        public ActionResult Reflect()
        {
            //假设当前Controller位于Namespace.Controller.dll中
            var controllersAssembly = System.Reflection.Assembly.LoadFile(Server.MapPath(System.Configuration.ConfigurationManager.AppSettings["ReflectAssembly"]));

            //当前程序集的所有类型
            var types = controllersAssembly.GetTypes();

            //LINQ进行一堆需要的过滤操作
            var controllerActionList = types

                            //过滤出所有Controller的类型
                            .Where(t =>
                                typeof(Controller).IsAssignableFrom(t) && //Controller 
                                t.IsAbstract == false )              //排除像BaseController这样抽象出来的公共类型
                            .OrderBy(t=> t.FullName) //排序
                                 //选择其满足条件的action方法名称，并且过滤掉一些特殊的方法名称（如：构造函数，获取属性的方法等）
                                 .SelectMany(t => t.GetMethods(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                                            (t, m)=> new { t = t, m = m })
                                 .Where(a => a.m.IsSpecialName == false )
                                 .Select(a=>new { ControllerName=a.t.FullName , ActionName= a.m.Name,Parameters =a.m.GetParameters() })
                                   .ToList();

            string controllerName = string.Empty;
            var sb = new StringBuilder();
            MIDENIA.MetaData.Security.Model.Action action;

            foreach (var c in controllerActionList)
            {
                // Only the fixed namespace prefix is stripped, so a controller in any other
                // namespace keeps its full dotted name here.
                controllerName = c.ControllerName.Replace("MIDENIA.App.BMC.UI.Controllers.", string.Empty);
                // Cuts the last 10 characters, the length of the "Controller" suffix, so
                // "RoleController" becomes "Role"; a name shorter than 10 characters makes Remove
                // throw ArgumentOutOfRangeException.
                controllerName = controllerName.Remove(controllerName.Length - 10);
         
                // The Action object only carries the values into the formatted line below, with
                // empty creator fields and both dates set to the current time.
                action = new MetaData.Security.Model.Action
                {
                    ActionName = c.ActionName,
                    ControllerName = controllerName,
                    Description = controllerName + '-' + c.ActionName,
                    CreatedBy = string.Empty,
                    DateCreated = DateTime.Now,
                    ModifiedBy = string.Empty,
                    DateModified = DateTime.Now
                };
                // The seven values are inserted by position with no column list, so their order
                // must match the table's column order; the dates are written with the current
                // culture's DateTime text format.
                sb.AppendFormat("Insert Into V5ESB_Security_Action values ('{0}','{1}','{2}','{3}','{4}','{5}','{6}')", action.ActionName, action.ControllerName,action.Description,action.CreatedBy,action.DateCreated,action.ModifiedBy,action.DateModified);
                sb.AppendLine();
            }

            // FileMode.Create truncates an existing file, and insertAction writes to the same
            // configured path, so whichever of the two runs last leaves its script there.
            using (var fs = new FileStream(Server.MapPath(System.Configuration.ConfigurationManager.AppSettings["ActionScriptFile"]), FileMode.Create))
            {
                // Encoding.UTF8.GetBytes adds no byte-order mark, so the file holds only the
                // script text.
                var data = System.Text.Encoding.UTF8.GetBytes(sb.ToString());
                fs.Write(data, 0, data.Length);
            }




            return View();

        }

        /// <summary>
        /// Builds the same kind of insert script as Reflect, but derives controller and action
        /// names from the URLs of child menus instead of from reflection, then replies with plain
        /// "ok".
        /// </summary>
        public ActionResult insertAction()
        {
            var actionRepository = new ActionRepository();
            var existsAction = actionRepository.Filter(a => true).ToList();
            var menuRepository = new MenuRepository();
            var allMenu = menuRepository.Filter(m => true);
            string controllerName = string.Empty;
            string actionName = string.Empty;
            var sb = new StringBuilder();
            foreach (var m in allMenu)
            {
                // Top-level menus (ParentID 0) are skipped; only their children produce script
                // lines.
                if (m.ParentID != 0)
                {
                    var url = m.MenuUrl;
                    // Drops the first character, the leading slash. For example "/Role/RoleList"
                    // becomes "Role/RoleList", giving controller "Role" and action "RoleList". A
                    // URL with fewer than two segments makes the [1] index throw
                    // IndexOutOfRangeException.
                    url = url.Substring(1, url.Length - 1);
                    controllerName = url.Split('/')[0];
                    actionName = url.Split('/')[1];
                    // Same seven-column layout as Reflect, with empty strings for CreatedBy and
                    // ModifiedBy and the description written as controller-action.
                    sb.AppendFormat("Insert Into V5ESB_Security_Action values ('{0}','{1}','{2}','{3}','{4}','{5}','{6}')", actionName, controllerName, controllerName + '-' + actionName, "", DateTime.Now, "", DateTime.Now);
                    sb.AppendLine();
                }

            }
            // Overwrites the script file that Reflect also writes to.
            using (var fs = new FileStream(Server.MapPath(System.Configuration.ConfigurationManager.AppSettings["ActionScriptFile"]), FileMode.Create)) {
                var data = System.Text.Encoding.UTF8.GetBytes(sb.ToString());
                fs.Write(data, 0, data.Length);
            }
            

            return Content("ok");

        }

        public ActionResult RoleList()
        {
            // The always-true filter counts every role, and the count is handed to the view as
            // ViewData "totalCount".
            IRoleService _roleServ = new RoleService();
            ViewData["totalCount"] = _roleServ.Filter(x =>true).Count();
            return View();
        }

        #region 新增
        /// <summary>
        /// Add Role
        /// </summary>
        /// <returns></returns>
        public ActionResult AddRole()
        {
            // The GET action only renders the empty form; the form posts to the overload below.
            return View();
        }

        /// <summary>
        /// Add Role
        /// </summary>
        /// <param name="formCollection"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult AddRole(FormCollection formCollection)
        {
            //获取选中的菜单数组
            string sendCheckDatas = Request["sendCheckDatas"];
            // Each early exit replies with a fixed plain-text code ("no menus", "No Role",
            // "repeat"), which the caller has to match exactly.
            if (string.IsNullOrEmpty(sendCheckDatas))
            {
                return Content("no menus");
            }
            //得到所要添加的角色名称
            string roleName = Request["RoleName"];
            if (string.IsNullOrEmpty(roleName))
            {
                return Content("No Role");
            }
            IShopService _shopService = new ShopService();
            IRoleService _roleService = new RoleService();
            // Only an exact RoleName match counts as a duplicate and returns "repeat".
            var existsRole = _roleService.Find(x => x.RoleName == roleName);
            if (existsRole != null)
            {
                return Content("repeat");
            }
            //1.写角色到T_Platform_Security_Role表中
            Role role = new Role();
            role.CreatedBy = string.Empty;
            role.rowCreatedDate = DateTime.Now;
            role.rowModifiedDate = DateTime.Now;
            role.ModifiedBy = string.Empty;
            role.RoleName = roleName;
            // New roles are saved with Status "N" and empty creator and modifier names.
            role.Status = "N";
            // Saves the role row on its own first. The RoleMenu rows below take role.ID from this
            // same object, so they get whatever ID the service leaves on it after the save.
            _roleService.AddRoleOnly(role);
            // For example "0_12,3_45" yields (0,12), stored under app code PLATFORM, and (3,45),
            // stored under the Code of shop 3. A part that is missing or not numeric makes the
            // parsing below throw.
            string[] appMenuIDs = sendCheckDatas.Split(',');
            int appID = 0;
            int menuID = 0;
            List<RoleMenu> rolemenus = new List<RoleMenu>();
            for (int i = 0; i < appMenuIDs.Length; i++)
            {
                string[] strID = appMenuIDs[i].Split('_');
                appID = Convert.ToInt32(strID[0]);
                menuID = Convert.ToInt32(strID[1]);
                //写角色菜单到T_Platform_Security_RoleMenu表中
                RoleMenu roleMenu = new RoleMenu();
                if (appID == 0)
                {
                    roleMenu.AppCode = "PLATFORM";
                }
                else
                {
                    // Looks up the shop once for each selected pair; pairs that share an app ID
                    // repeat the same lookup.
                    var opened = _shopService.GetShopByFind(s => s.ID == appID);
                    roleMenu.AppCode = opened.Code;
                }
                roleMenu.CreatedBy = string.Empty;
                roleMenu.DateCreated = DateTime.Now;
                roleMenu.DateModified = DateTime.Now;
                roleMenu.MenuID = menuID;
                roleMenu.ModifiedBy = string.Empty;
                roleMenu.RoleID = role.ID;
                rolemenus.Add(roleMenu);
            }
            // AddRole returns a count, and anything above zero means "ok". The role row was
            // already saved above, so an "error" reply still leaves the role in place.
            if (_roleService.AddRole(rolemenus) > 0)
            {
                return Content("ok");
            }
            return Content("error");
        }
        #endregion

        #region 编辑
        /// <summary>
        /// Edit Role
        /// </summary>
        /// <param name="collection"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult EditRole(FormCollection collection)
        {
            //获取选中的菜单数组
            string sendCheckDatas = Request["EditsendCheckDatas"];

            // Convert.ToInt32 turns a missing EditRoleID (null) into 0.
            int roleID = Convert.ToInt32(Request["EditRoleID"]);
            IRoleMenuService _roleMenuService = new RoleMenuService();
            IShopService _shopService = new ShopService();
            string roleName = Request["EditRoleName"];
            if (string.IsNullOrEmpty(roleName))
            {
                return Content("No Role");
            }
            IRoleService _roleService = new RoleService();
            // The fetched role is updated in memory here and persisted by either ModifyOnly or
            // Modify below.
            var role = _roleService.GetRole(roleID);
            role.RoleName = roleName;
            // With no menus checked, the role's existing RoleMenu rows are removed first and then
            // only the name change is saved.
            if (string.IsNullOrEmpty(sendCheckDatas))
            {
                _roleMenuService.RemoveRoleMenusByRoleID(roleID);
                _roleService.ModifyOnly(role);
                return Content("ok");
            }
            // Parses the same "appID_menuID" pairs as AddRole. Unlike AddRole, a rename is not
            // checked against existing role names.
            string[] appMenuIDs = sendCheckDatas.Split(',');
            int appID = 0;
            int menuID = 0;
            List<RoleMenu> rolemenus = new List<RoleMenu>();
            for (int i = 0; i < appMenuIDs.Length; i++)
            {
                string[] strID = appMenuIDs[i].Split('_');
                appID = Convert.ToInt32(strID[0]);
                menuID = Convert.ToInt32(strID[1]);

                var roleMenu = new RoleMenu();
                if (appID == 0)
                {
                    roleMenu.AppCode = "PLATFORM";
                }
                else
                {
                    var opened = _shopService.GetShopByFind(s => s.ID == appID);
                    roleMenu.AppCode = opened.Code;
                }
                roleMenu.CreatedBy = string.Empty;
                roleMenu.DateCreated = DateTime.Now;
                roleMenu.DateModified = DateTime.Now;
                roleMenu.MenuID = menuID;
                roleMenu.ModifiedBy = string.Empty;
                // Links each row to the posted role ID rather than to an ID read back from the
                // loaded role.
                roleMenu.RoleID = roleID;
                rolemenus.Add(roleMenu);
            }
            // Modify gets the role, the new menu list and two empty strings; a result above zero
            // means "ok".
            if (_roleService.Modify(role, rolemenus, string.Empty , string.Empty) > 0) {
                return Content("ok");
            }

            return Content("error");

        }
        

        /// <summary>
        /// 根据角色ID获取角色对象
        /// </summary>
        /// <param name="roleId">角色ID</param>
        /// <returns>Role JOSN对象</returns>
        public ActionResult EditRole(int roleId)
        {
            // Returns the role as JSON. AllowGet is needed because MVC's Json result rejects GET
            // requests by default.
            IRoleService roleService = new RoleService();
            Role role = roleService.GetRole(roleId);
            return Json(role, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region 删除
        /// <summary>
        /// Delete Role
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult DeleteRole()
        {
            // A role referenced by any UserRole row is not deleted, and the reply is "bind user".
            int roleID = Convert.ToInt32(Request["roleID"]);
            IUserRoleService _userRoleService = new UserRoleService();
            var userRole = _userRoleService.Find(x => x.RoleID == roleID);
            if (userRole != null)
            {
                return Content("bind user");
            }
            IRoleService _roleService = new RoleService();
            var role = _roleService.GetRole(roleID);
            // Remove returns an affected count, and anything above zero means "ok".
            if (_roleService.Remove(role) > 0)
            {
                return Content("ok");
            }
            return Content("error");
        }

        /// <summary>
        /// Delete Roles
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult DeleteRoles()
        {
            // IDs is a comma-separated list such as "1,2"; int.Parse below throws on any part that
            // is not an integer.
            if (string.IsNullOrEmpty(Request["IDs"]))
            {
                return Content("error");
            }
            string[] roleIDs = Request["IDs"].Split(',');//1,2
            List<int> unboundRoleIDs = new List<int>();
            IRoleService _roleService = new RoleService();
            IUserRoleService _userRoleService = new UserRoleService();
            int userRoleCount = 0;
            //判断角色是否被账户绑定
            int roleID = 0;
            // Splits the IDs into roles with no bound user, which are collected for deletion, and
            // bound roles, which are only counted.
            for (int i = 0; i < roleIDs.Length; i++)
            {
                roleID = int.Parse(roleIDs[i]);
                var existsUserRole = _userRoleService.Find(x => x.RoleID == roleID);
                if (existsUserRole == null)
                {
                    unboundRoleIDs.Add(roleID);
                }
                else
                {
                    userRoleCount++;
                }
            }
            // Example: with IDs "1,2,3" and only role 2 bound, roles 1 and 3 are deleted and
            // userRoleCount is 1, so a count of 2 returns "ok but bind user". If every role is
            // bound, nothing is deleted and the reply is "can not delete".
            int deletedCount = 0;
            if (unboundRoleIDs.Count() > 0)
                deletedCount = _roleService.DeleteRolesByIDs(unboundRoleIDs);
            if (deletedCount > 0 && userRoleCount == 0)
            {
                return Content("ok");
            }
            else if (deletedCount > 0 && userRoleCount > 0)
            {
                return Content("ok but bind user");
            }
            else if (deletedCount == 0)
            {
                return Content("can not delete");
            }
            // Reached only if DeleteRolesByIDs returns a negative count.
            return Content("error");
        }
        #endregion

        #region 根据搜索查询信息 绑定grid
        /// <summary>
        /// 根据搜索查询信息 绑定grid
        /// </summary>
        /// <param name="CurrentPageIndex"></param>
        /// <returns></returns>
        public ActionResult GetRoleView(int CurrentPageIndex)
        {
            // The page size is fixed at 15, and the raw Where and Groups request strings go
            // straight to GetRoleList, which also reports the total match count through
            // TotalCount.
            int TotalCount;
            int pageSize = 15;
            string where = Request["Where"];
            string groups = Request["Groups"];
            IRoleService _roleSer = new RoleService();
            PagedList<Role> pageView = new PagedList<Role>();
            pageView.CurrentPageIndex = CurrentPageIndex;
            //分页查询得到需要的数据源
            pageView.DataSource = _roleSer.GetRoleList(where, groups, pageSize, CurrentPageIndex, out TotalCount);
            pageView.TotalRecords = TotalCount;
            //设置一页显示的记录数
            pageView.PagesNumber = pageView.DataSource.Count;
            return PartialView("RoleView", pageView);
        }
        #endregion

        #region 获取权限菜单树

        #region 为Edit返回功能菜单树
        /// <summary>
        /// 为Edit返回功能菜单树
        /// </summary>
        /// <returns></returns>
        public ActionResult ReturnAppMenusForEdit()
        {

            // role_ID is optional; when it is absent roleID stays 0 and IsAllCheck is skipped, so
            // no parent box is pre-checked.
            int roleID = 0;
            if (Request["role_ID"] != null)
            {
                roleID = Convert.ToInt32(Request["role_ID"]);
            }
            IShopService _openedService = new ShopService();
            // Each shop returned here gets one list item holding its own menu table, filled by
            // ReturnAppMenus_Menus.
            List<Opened> openeds = _openedService.GetImpowerOpenedForProduct();
            //显示当前款项软件菜单
            var builder = new StringBuilder();
            foreach (Opened o in openeds)
            {
                builder.Append("<li>");
                // The app-level checkbox id is "App" followed by the shop ID.
                builder.AppendFormat("<input id='App{0}' name='import' dir='title' type='checkbox' onclick='AllCheckBoxClick(event);' />", o.ID);
                builder.AppendFormat("<label for='App{0}'>{1}</label>", o.ID, o.Title);
                builder.Append("<div class='mod-table l30'>");
                builder.Append("<div class='mod-table-main'>");
                builder.Append("<div class='con style0line'>");
                builder.Append("<table>");
                builder.Append("<colgroup>");
                builder.Append("<col style='width: 100px;'>");
                builder.Append("<col style='width: 600px;'>");
                builder.Append("<col style='width: auto;'>");
                builder.Append("</colgroup>");
                builder.Append("<tbody>");
                // The shop Title is passed as AppType and ends up inside the parent and child
                // checkbox ids, while the shop Code selects the role's granted menus.
                ReturnAppMenus_Menus(builder, o.Title, o.ID, roleID, o.Code);
                builder.Append("</tbody>");
                builder.Append("</table>");
                builder.Append("</div>");
                builder.Append("</div>");
                builder.Append("</div>");
                builder.Append("</li>");
            }
            // The markup is returned as plain content, not through a view.
            return Content(builder.ToString());
        }
        #endregion

        #region 为Add返回功能菜单树
        /// <summary>
        /// 为Add返回功能菜单树
        /// </summary>
        /// <returns></returns>
        [OutputCache(Duration = 600, VaryByParam = "none")]
        public ActionResult ReturnAppMenusForAdd()
        {
            // Produces the same markup as the edit tree with roleID fixed at 0. The output cache
            // (600 seconds, VaryByParam "none") serves one rendering to every caller, so shop or
            // menu changes appear only after it expires.
            int roleID = 0;
            IShopService _openedService = new ShopService();
            List<Opened> openeds = _openedService.GetImpowerOpenedForProduct();
            //显示当前款项软件菜单
            var builder = new StringBuilder();
            foreach (Opened o in openeds)
            {
                builder.Append("<li>");
                builder.AppendFormat("<input id='App{0}' name='import' dir='title' type='checkbox' onclick='AllCheckBoxClick(event);' />", o.ID);
                builder.AppendFormat("<label for='App{0}'>{1}</label>", o.ID, o.Title);

                builder.Append("<div class='mod-table l30'>");
                builder.Append("<div class='mod-table-main'>");
                builder.Append("<div class='con style0line'>");
                builder.Append("<table>");
                builder.Append("<colgroup>");
                builder.Append("<col style='width: 100px;'>");
                builder.Append("<col style='width: 600px;'>");
                builder.Append("<col style='width: auto;'>");
                builder.Append("</colgroup>");
                builder.Append("<tbody>");


                ReturnAppMenus_Menus(builder, o.Title, o.ID, roleID, o.Code);

                builder.Append("</tbody>");
                builder.Append("</table>");
                builder.Append("</div>");
                builder.Append("</div>");
                builder.Append("</div>");
                builder.Append("</li>");
            }
            return Content(builder.ToString());
        }
        #endregion

        /// <summary>
        /// 用table返回有层次的菜单
        /// </summary>
        /// <returns></returns>
        public ActionResult ReturnAppMenus_Menus(StringBuilder AppMenusSb, string AppType, int AppTypeID, int roleID, string openedCode)
        {
            // Although public, this method works as a helper: it appends rows to the caller's
            // builder, and the View() it returns is ignored by both callers.
            IShopService _openedService = new ShopService();
            // The shop's TypeID picks the menu-type letter: 2 keeps menus whose MenuType contains
            // "D", 6 keeps "T", and 1 keeps "W". Any other TypeID leaves the list empty, so the
            // app's table gets no rows.
            int typeID = _openedService.GetShopByFind(s => s.ID == AppTypeID).TypeID;
            IMenuService _menuService = new MenuService();
            // All menus are loaded again for every shop in the outer loop.
            var AllMenus = _menuService.Filter(m => true);
            var AllMenusRole = new List<Menu>();
            if (typeID == 2)
            {
                AllMenusRole = AllMenus.Where(m => m.MenuType.Contains("D")).ToList();
            }
            else if (typeID == 6)
            {
                AllMenusRole = AllMenus.Where(m => m.MenuType.Contains("T")).ToList();
            }
            else if (typeID == 1)
            {
                AllMenusRole = AllMenus.Where(m => m.MenuType.Contains("W")).ToList();
            }

            // Each top-level menu becomes one table row, with its own checkbox in the first cell
            // and its children in the second.
            var parentMenus = AllMenusRole.Where(m => m.ParentID == 0);

            foreach (Menu p in parentMenus)
            {
                var isAllCheck = false;
                if (roleID > 0)
                {
                    // The parent box is pre-checked only when the role holds every child of this
                    // parent under this shop's code.
                    isAllCheck = IsAllCheck(p.ID, roleID, openedCode, AllMenusRole);
                }
                AppMenusSb.Append("<tr class='tr-Current'>");
                AppMenusSb.Append("<td>");
                AppMenusSb.Append("<div>");
                AppMenusSb.Append("<label>");
                if (isAllCheck)
                {
                    // The parent id is "App", then the shop Title, then "Parent", then the menu
                    // ID.
                    AppMenusSb.AppendFormat("<input id='App{0}Parent{1}' dir='parent' type='checkbox' checked='checked' onclick='AllCheckBoxClick(event);' />&nbsp;{2}", AppType, p.ID, p.MenuName);
                }
                else
                {
                    AppMenusSb.AppendFormat("<input id='App{0}Parent{1}' dir='parent' type='checkbox' onclick='AllCheckBoxClick(event);' />&nbsp;{2}", AppType, p.ID, p.MenuName);
                }
                AppMenusSb.Append("</label>");
                AppMenusSb.Append("</div>");
                AppMenusSb.Append("</td>");
                // Appends the children's cell to the same row before the row is closed.
                BuildOtherSecendLevel(p.ID, AppMenusSb, AllMenusRole, AppType, AppTypeID, roleID, openedCode);
                AppMenusSb.Append("</tr>");
            }
            return View();
        }

        /// <summary>
        /// 生成其他类的二级菜单
        /// </summary>
        /// <param name="parentID"></param>
        /// <param name="MenusTableSb"></param>
        /// <param name="allMunus"></param>
        /// <param name="type"></param>
        /// <param name="typeID"></param>
        /// <param name="roleID"></param>
        /// <param name="openedCode"></param>
        private void BuildOtherSecendLevel(int parentID, StringBuilder MenusTableSb, List<Menu> allMunus, string type, int typeID, int roleID, string openedCode)
        {
            // Role menus are queried again for every parent row, filtered by role ID and this
            // shop's code.
            IRoleMenuService _roleMenuServ = new RoleMenuService();
            var roleMenus = _roleMenuServ.Filter(r => r.RoleID == roleID && r.AppCode == openedCode).ToList();
            int iCount = 0;
            // The children of parent 100 are still rendered, so their checkboxes exist, but their
            // cell is hidden.
            if (parentID == 100)
            {
                MenusTableSb.Append("<td style='display:none;'>");
            }
            else
            {
                MenusTableSb.Append("<td>");
            }
            MenusTableSb.Append("<div class='cell'>");
            var sonMenus = allMunus.Where(a => a.ParentID == parentID);
            foreach (Menu sonMenu in sonMenus)
            {
                string menuname = "";
                // The label comes from NickName split on '|'. For "A|B|C", code c002 shows "A",
                // c001 shows "C" and any other code shows "B". An empty NickName falls back to
                // MenuName except under c002. The code comparison ignores case.
                if (openedCode.ToLower() == "c002")
                {
                    menuname = sonMenu.NickName.Split('|')[0];
                }
                else if (openedCode.ToLower() == "c001")
                {
                    if (sonMenu.NickName != "")
                    {
                        menuname = sonMenu.NickName.Split('|')[2];
                    }
                    else
                    {
                        menuname = sonMenu.MenuName;
                    }
                }
                else
                {
                    if (sonMenu.NickName != "")
                    {
                        menuname = sonMenu.NickName.Split('|')[1];
                    }
                    else
                    {
                        menuname = sonMenu.MenuName;
                    }
                }
                MenusTableSb.Append("<label class='w120'>");
                // A child is pre-checked when any of the role's menus under this code has the
                // child's menu ID.
                if (roleMenus.Count > 0)
                {
                    var ExistsID = roleMenus.Where(r => r.MenuID == sonMenu.ID).Select(r => r.ID).ToList();
                    if (ExistsID.Count > 0)
                    {
                        // The child id is "{Title}Son|{shopID}_{menuID}", whose tail is the
                        // "appID_menuID" pair that AddRole and EditRole parse.
                        MenusTableSb.AppendFormat("<input type='checkbox' checked='checked' dir='son' id='{0}Son|{1}_{2}' onclick='AllCheckBoxClick(event);' />&nbsp;{3}", type, typeID, sonMenu.ID, menuname);
                        MenusTableSb.Append("</label>");
                    }
                    else
                    {
                        MenusTableSb.AppendFormat("<input type='checkbox' dir='son' id='{0}Son|{1}_{2}' onclick='AllCheckBoxClick(event);' />&nbsp;{3}", type, typeID, sonMenu.ID, menuname);
                        MenusTableSb.Append("</label>");
                    }
                }
                else
                {
                    MenusTableSb.AppendFormat("<input type='checkbox' dir='son' id='{0}Son|{1}_{2}' onclick='AllCheckBoxClick(event);' />&nbsp;{3}", type, typeID, sonMenu.ID, menuname);
                    MenusTableSb.Append("</label>");
                }
                iCount++;
            }

            MenusTableSb.Append("</div>");
            MenusTableSb.Append("</td>");
        }

        #region 为Edit返回平台菜单树
        /// <summary>
        /// 为Edit返回平台菜单树
        /// </summary>
        /// <returns></returns>
        public ActionResult ReturnPlatFormMenusForEdit()
        {
            // role_ID is optional, as in the app tree; 0 skips the parent pre-check.
            int roleID = 0;
            if (Request["role_ID"] != null)
            {
                roleID = Convert.ToInt32(Request["role_ID"]);
            }
            StringBuilder PlatFormMenusSb = new StringBuilder();
            IMenuService _menuService = new MenuService();
            var AllMenus = _menuService.Filter(m => true);
            // Platform menus are those whose MenuType contains "P", and their grants are stored
            // under the app code PLATFORM.
            var AllMenusRole = AllMenus.Where(m => m.MenuType.Contains("P")).ToList();
            // Parents are taken from the full menu list with the same "P" filter, so they match
            // the filtered list used for their children.
            var parentMenus = AllMenus.Where(m => m.ParentID == 0 && m.MenuType.Contains("P"));
            string type = "PLATFORM";
            foreach (Menu p in parentMenus)
            {
                var isAllCheck = false;
                if (roleID > 0)
                {
                    isAllCheck = IsAllCheck(p.ID, roleID, type, AllMenusRole);
                }
                PlatFormMenusSb.Append("<tr class='tr-Current'>");
                PlatFormMenusSb.Append("<td>");
                PlatFormMenusSb.Append("<div>");
                PlatFormMenusSb.Append("<label>");
                if (isAllCheck)
                {
                    // Platform parent checkboxes use the id "paltFormParent_" plus the menu ID and
                    // carry no app prefix.
                    PlatFormMenusSb.AppendFormat("<input type='checkbox' dir='parent' id='paltFormParent_{0}' checked='checked' onclick='AllCheckBoxClick(event);'  />&nbsp;{1}", p.ID, p.MenuName);
                }
                else
                {
                    PlatFormMenusSb.AppendFormat("<input type='checkbox' dir='parent' id='paltFormParent_{0}' onclick='AllCheckBoxClick(event);'  />&nbsp;{1}", p.ID, p.MenuName);
                }
                PlatFormMenusSb.Append("</label>");
                PlatFormMenusSb.Append("</div>");
                PlatFormMenusSb.Append("</td>");
                // Passes "PLATFORM" as the app code so that children are checked against the
                // role's platform grants.
                BuildPlatformSecendLevel(p.ID, PlatFormMenusSb, AllMenusRole, type, roleID);
                PlatFormMenusSb.Append("</tr>");
            }
            return Content(PlatFormMenusSb.ToString());
        }
        #endregion

        #region 为Add返回平台菜单树
        /// <summary>
        /// return plat form menus(add)
        /// </summary>
        /// <returns></returns>
        [OutputCache(Duration = 600, VaryByParam = "none")]
        public ActionResult ReturnPlatFormMenusForAdd()
        {
            // Builds the same platform tree as the edit action, with roleID 0 and no parent
            // pre-check; it is output-cached for 600 seconds for every caller, like the app tree
            // for adding.
            int roleID = 0;
            var PlatFormMenusSb = new StringBuilder();
            IMenuService _menuService = new MenuService();
            var AllMenus = _menuService.Filter(m => true);
            var AllMenusRole = AllMenus.Where(m => m.MenuType.Contains("P")).ToList();
            var parentMenus = AllMenus.Where(m => m.ParentID == 0 && m.MenuType.Contains("P"));
            string type = "PLATFORM";
            foreach (Menu p in parentMenus)
            {
                PlatFormMenusSb.Append("<tr class='tr-Current'>");
                PlatFormMenusSb.Append("<td>");
                PlatFormMenusSb.Append("<div>");
                PlatFormMenusSb.Append("<label>");
                PlatFormMenusSb.AppendFormat("<input type='checkbox' dir='parent' id='paltFormParent_{0}' onclick='AllCheckBoxClick(event);'  />&nbsp;{1}", p.ID, p.MenuName);
                PlatFormMenusSb.Append("</label>");
                PlatFormMenusSb.Append("</div>");
                PlatFormMenusSb.Append("</td>");
                BuildPlatformSecendLevel(p.ID, PlatFormMenusSb, AllMenusRole, type, roleID);
                PlatFormMenusSb.Append("</tr>");
            }
            return Content(PlatFormMenusSb.ToString());
        }
        #endregion

        /// <summary>
        /// 生成平台类的二级菜单
        /// </summary>
        /// <param name="parentID"></param>
        /// <param name="MenusTableSb"></param>
        /// <param name="allMunus"></param>
        /// <param name="type"></param>
        /// <param name="roleID"></param>
        private void BuildPlatformSecendLevel(int parentID, StringBuilder MenusTableSb, List<Menu> allMunus, string type, int roleID)
        {
            // Works like BuildOtherSecendLevel, except that labels always use MenuName and ids
            // carry app ID 0.
            IRoleMenuService _roleMenuServ = new RoleMenuService();
            var roleMenus = _roleMenuServ.Filter(r => r.RoleID == roleID && r.AppCode == type).ToList();
            int iCount = 0;
            // The children of parent 100 are rendered in a hidden cell, as in the app tree.
            if (parentID == 100)
            {
                MenusTableSb.Append("<td style='display:none;'>");
            }
            else
            {
                MenusTableSb.Append("<td>");
            }
            MenusTableSb.Append("<div class='cell'>");
            var sonMenus = allMunus.Where(a => a.ParentID == parentID);
            foreach (Menu sonMenu in sonMenus)
            {
                MenusTableSb.Append("<label class='w120'>");
                if (roleMenus.Count > 0)
                {
                    var ExistsID = roleMenus.Where(r => r.MenuID == sonMenu.ID).Select(r => r.ID).ToList();
                    if (ExistsID.Count > 0)
                    {
                        // The child id is "PLATFORMSon|0_{menuID}", and the 0 makes AddRole and
                        // EditRole store the grant under app code PLATFORM.
                        MenusTableSb.AppendFormat("<input type='checkbox' checked='checked' dir='son' id='{0}Son|0_{1}' onclick='AllCheckBoxClick(event);' />&nbsp;{2}", type, sonMenu.ID, sonMenu.MenuName);
                    }
                    else
                    {
                        MenusTableSb.AppendFormat("<input type='checkbox' dir='son' id='{0}Son|0_{1}' onclick='AllCheckBoxClick(event);' />&nbsp;{2}", type, sonMenu.ID, sonMenu.MenuName);
                    }
                }
                else
                {
                    MenusTableSb.AppendFormat("<input type='checkbox' dir='son' id='{0}Son|0_{1}' onclick='AllCheckBoxClick(event);' />&nbsp;{2}", type, sonMenu.ID, sonMenu.MenuName);
                }
                MenusTableSb.Append("</label>");
                iCount++;
            }

            MenusTableSb.Append("</div>");
            MenusTableSb.Append("</td>");
        }


        /// <summary>
        /// 判断某节点下是否全部被选中
        /// </summary>
        /// <param name="parentID"></param>
        /// <param name="roleID"></param>
        /// <param name="type"></param>
        /// <param name="allMunus"></param>
        /// <returns></returns>
        private bool IsAllCheck(int parentID, int roleID, string type, List<Menu> allMunus)
        {
            // Returns true only when the role has at least one menu under this code and every
            // child of parentID is among them; a parent with no children gives false. For example,
            // with children {5,6}, grants {5,6,9} give true and grants {5} give false.
            bool isAllCheck = true;
            IRoleMenuService _roleMenuServ = new RoleMenuService();
            // Queries the role's menus again for each parent, separately from the query that
            // renders its children.
            var roleMenus = _roleMenuServ.Filter(r => r.RoleID == roleID && r.AppCode == type).ToList();
            var roleMenuIDs = new List<int>();
            if (roleMenus.Count() > 0)
            {
                roleMenuIDs = roleMenus.Select(x => x.MenuID).ToList();
            }
            var menus = allMunus.Where(l => l.ParentID == parentID).ToList();
            var menuIDS = new List<int>();
            if (menus.Count() > 0)
            {
                menuIDS = menus.Select(x => x.ID).ToList();
            }
            // If either list is empty, the result is false rather than a vacuous true.
            if (roleMenuIDs.Count() > 0 && menuIDS.Count() > 0)
            {
                foreach (int menuID in menuIDS)
                {
                    if (!roleMenuIDs.Contains(menuID))
                    {
                        isAllCheck = false;
                    }
                }
            }
            else
            {
                isAllCheck = false;
            }
            return isAllCheck;
        }



        #endregion

    }
}

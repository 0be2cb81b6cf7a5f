/*
 * Checks the session user and a chain of permission records in the database before an MVC action
 * runs. OnActionExecuting lets through anything marked with SkipAttribute, then reads the user
 * from the "User" session entry. Callers with no user are sent to login, or get a JSON
 * unauthorized reply for AJAX. Users with code "admin" or role ID 1 pass, and so do URLs that
 * match no registered action. Any other user passes only if the request path matches an action
 * reached through role, menu, menu-action and action records; otherwise the result is the JSON
 * reply or a redirect to the error page.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using MIDENIA.Framework.Logging;
using MIDENIA.Framework.MetaData.Messaging;
using MIDENIA.Service.Security.Services;
using MIDENIA.MetaData.Security.Model;
using MIDENIA.Service.Security.Services.Interfaces;

namespace MIDENIA.App.BMC.UI.Infrastructure
{
    public class AuthorizedFilterAttribute : ActionFilterAttribute
    {
        #region Properites

        public User currentUserInfo { get; set; }
        #endregion

        #region Override filter
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            base.OnActionExecuting(filterContext);
            //If action or controller has skip attribute, we skip this validtion


            if (filterContext.ActionDescriptor.IsDefined(typeof(SkipAttribute), true) ||
              filterContext.ActionDescriptor.ControllerDescriptor.IsDefined(typeof(SkipAttribute), true))
            {

                return;
            }

            //特性实例为各请求共用，当前用户只放在本次调用的局部变量中
            User currentUserInfo = filterContext.HttpContext.Session["User"] as User;
            // Stays an empty UserRole when there is no session user. Otherwise it is replaced by
            // the user's role row, which Find may return as null, so RoleID is read only after a
            // null test.
            UserRole userRole = new UserRole();
            if (currentUserInfo != null)
            {

                IUserRoleService service = new UserRoleService();
                userRole = service.Find((u => u.UserID == currentUserInfo.ID));
            }


            // A missing session user and a user whose Status is "F" go down the same path.
            if (currentUserInfo == null || currentUserInfo.Status == "F")
            {
                // In debug mode the caller is logged in as the user with code "admin", and that
                // user is stored in the session so later requests find it there.
                if (MIDENIA.Framework.Const.Default.DebugMode)
                {
                    IUserService service = new UserService();
                    currentUserInfo = service.Find(u => u.UserCode == "admin");

                    filterContext.HttpContext.Session["User"] = currentUserInfo;
                }
                else
                {
                    // AJAX callers get the JSON unauthorized body; other requests are redirected
                    // to the login page.
                    if (filterContext.HttpContext.Request.IsAjaxRequest())
                    {
                        filterContext.Result = CreateUnauthorizedResult();
                        return;
                    }

                    filterContext.Result = new RedirectResult("/Login/Login");
                    return;
                }
            }

            // User code "admin" or a role row with RoleID 1 skips every URL check below.
            if (currentUserInfo.UserCode == "admin" || (userRole != null && userRole.RoleID == 1))
            {
                return;
            }

            // AbsolutePath leaves out the query string; e.g. "/Product/Edit?id=5" becomes
            // "/product/edit".
            var url = filterContext.HttpContext.Request.Url.AbsolutePath.ToLower();

            //判断action是否存在数据库，如果不存在，就不进行验证权限，加强耦合性。
            IActionService actionService = new ActionService();
            // Loads every registered action; a path that matches none of them is not
            // permission-controlled and passes.
            var actions = actionService.Filter(a => true);
            bool isKnownAction = false;
            foreach (var action in actions)
            {
                var str = "/" + action.ControllerName + "/" + action.ActionName;
                if (url == str.ToLower())
                {
                    isKnownAction = true;
                    break;
                }
            }
            if (!isKnownAction)
            {
                return;
            }



            IRoleMenuService roleMenuService = new RoleMenuService();
            // Grants come from the user's own RoleID, not from the role row looked up earlier.
            var roleMenus = roleMenuService.Filter(r => r.RoleID == currentUserInfo.RoleID);

            IMenuService menuService = new MenuService();
            List<Menu> listMenu = new List<Menu>();
            // Each granted menu is resolved with one query per row; menu IDs with no menu record
            // are dropped.
            foreach (var roleMenu in roleMenus)
            {
                var menu = menuService.Find(m => m.ID == roleMenu.MenuID);
                if (menu != null)
                {
                    listMenu.Add(menu);
                }
            }
            IMenuActionService menuActionService = new MenuActionService();
            List<MenuAction> listMenuAction = new List<MenuAction>();
            foreach (var menu in listMenu)
            {
                var menuActions = menuActionService.Filter(m => m.MenuID == menu.ID);
                if (menuActions != null)
                {
                    listMenuAction.AddRange(menuActions);
                }
            }
            IActionService actionService1 = new ActionService();
            List<MIDENIA.MetaData.Security.Model.Action> listAction = new List<MIDENIA.MetaData.Security.Model.Action>();
            // One lookup per menu-action link; an action reachable from two menus is added twice,
            // which only lengthens the loop below.
            foreach (var menuAction in listMenuAction)
            {
                var grantedAction = actionService1.Find(n => n.ID == menuAction.ActionID);
                if (grantedAction != null)
                {
                    listAction.Add(grantedAction);
                }
            }

            var strUrl = filterContext.HttpContext.Request.Url.AbsolutePath.ToLower();
            bool isGranted = false;
            foreach (var act in listAction)
            {
                // Both names are lowercased to match the lowercased path, so the comparison
                // ignores case.
                var str = "/" + act.ControllerName.ToLower() + "/" + act.ActionName.ToLower();
                if (strUrl == str)
                {
                    isGranted = true;
                    break;
                }

            }

            // A denied AJAX request gets the JSON reply; any other request is redirected to the
            // error page.
            if (isGranted == false)
            {
                if (filterContext.HttpContext.Request.IsAjaxRequest())
                {
                    filterContext.Result = CreateUnauthorizedResult();
                    return;
                }
                else
                {
                    filterContext.Result = new RedirectResult("/Error/Error");
                }


            }

        }

        private JsonResult CreateUnauthorizedResult()
        {
            // AllowGet is needed because MVC's JsonResult refuses to serialize a response to a GET
            // request otherwise, and the denied request can be a GET.
            return new JsonResult
                       {
                           Data = JsonResponse.Unauthorized,
                           JsonRequestBehavior = JsonRequestBehavior.AllowGet
                       };
        }

        public ILogger Logger
        {
            get { return LoggingFactory.GetLogger(); }
        }
        #endregion
    }

}

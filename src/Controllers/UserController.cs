/*
 * Handles back-office user administration: listing, adding, editing, deleting, freezing and
 * unfreezing accounts, with new RoleService and UserService instances created in each action. The
 * list page is rendered once with the roles and the total count, and GetUserView then supplies
 * each 15-row page as a partial view. The posting actions answer with short text codes such as
 * "ok", "repeat" or "can not delete" for the calling page to interpret. Status is "N" when active
 * and "F" once frozen. Some actions skip the user coded "admin" (compared case-insensitively) or
 * the session's own user, as noted at each one.
 */
using MIDENIA.App.BMC.UI.Infrastructure;
using System;
using System.Collections.Generic;
using System.Linq;
using MIDENIA.Framework.Web.Mvc;
using System.Web.Mvc;
using MIDENIA.MetaData.Security.Model;
using MIDENIA.Service.Security.Services.Interfaces;
using MIDENIA.Service.Security.Services;
using System.Web.Security;
using MIDENIA.Framework.Const;
using MIDENIA.MetaData.Security.Report;

namespace MIDENIA.App.BMC.UI.Controllers
{
    public class UserController : AuthorizedController
    {
        //
        // GET: /User/

        public ActionResult UserList()
        {
            /*
             * 1.加载角色列表
             * 2.加载用户列表 -> 后台搜索匹配
             */

            //1.加载角色列表
            IRoleService roleService = new RoleService();
            List<Role> roles = roleService.GetAll().ToList();
            ViewData["Roles"] = roles;

            //2.加载用户列表 -> 后台搜索匹配
            IUserService userService = new UserService();
            // Filter(x => true) matches every user, so this is the overall count. The rows
            // themselves arrive later, page by page, from GetUserView.
            ViewData["totalCount"] = userService.Filter(x => true).Count();
            return View();
        }

        public ActionResult AddUser()
        {
            IRoleService roleService = new RoleService();
            List<Role> roles = roleService.GetAll().ToList();
            ViewData["Roles"] = roles;
            return View();
        }

        /// <summary>
        /// 添加用户
        /// </summary>
        /// <param name="formCollection"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult AddUser(FormCollection formCollection)
        {
            // When RoleID equals the placeholder option text, the request is rejected before
            // Convert.ToInt32, which would throw on that text. A missing RoleID passes this check
            // and converts to 0.
            if (Request["RoleID"] == "请选择…")
            {
                return Content("chose role");
            }
            int roleId = Convert.ToInt32(Request["RoleID"]);
            string userCode = Request["UserCode"];
            // A null Password, or one that differs from RepeatPassword, gives "pwd not the same".
            // An empty pair matches and passes, because no minimum length is applied on this path.
            if (Request["Password"] == null || Request["Password"] != Request["RepeatPassword"])
            {
                return Content("pwd not the same");
            }
            // HashPasswordForStoringInConfigFile returns the MD5 digest as uppercase hex, and only
            // that string is stored.
            string password = FormsAuthentication.HashPasswordForStoringInConfigFile((Request["Password"]).ToString(), "MD5");

            User user = new User();
            user.CreatedBy = string.Empty;
            user.rowCreatedDate = DateTime.Now;
            user.rowModifiedDate = DateTime.Now;
            user.ModifiedBy = string.Empty;
            user.Password = password;
            user.RoleID = roleId;
            user.Status = "N";
            user.UserCode = userCode;
            user.DateLogined = Default.DefaultDate;
            IUserService service = new UserService();
            // The duplicate-code check runs before Add, so a taken UserCode returns "repeat" and
            // nothing is written. Add's result is treated as a row count: above zero is "ok",
            // otherwise "no".
            if (service.CheckUserIsRepeat(userCode))
            {
                return Content("repeat");
            }
            if (service.Add(user, roleId, string.Empty, string.Empty) > 0)
            {
                return Content("ok");
            }
            return Content("no");
        }

        public ActionResult EditUser(int id)
        {
            IRoleService roleService = new RoleService();
            List<Role> roles = roleService.GetAll().ToList();
            ViewData["Roles"] = roles;

            IUserService userService = new UserService();
            User user = userService.GetUser(id);
            ViewData["user"] = user;
            ViewData["CurrentRoleID"] = user.RoleID;
            return View();
        }

        public ActionResult GetUserInfo(int userId)
        {
            IUserService userService = new UserService();
            User user = userService.GetUser(userId);
            if (user != null)
            {
                user.Password = null;//密码散列不发给前台
            }
            // AllowGet is needed because MVC refuses JSON for GET requests by default. When no
            // user is found, null is passed to Json.
            return Json(user, JsonRequestBehavior.AllowGet);
        }



        /// <summary>
        /// 编辑用户
        /// </summary>
        /// <param name="formCollection"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult EditUser(FormCollection formCollection)
        {
            if (Request["RoleID"] == "请选择…")
            {
                return Content("chose role");
            }
            int roleId = Convert.ToInt32(Request["RoleID"]);
            // The code comes from UserCode and falls back to UserCodeAdmin when UserCode is empty
            // or absent.
            string userName = string.Empty;
            if (!string.IsNullOrEmpty(Request["UserCode"]))
            {
                userName = Request["UserCode"];
            }
            else
                userName = Request["UserCodeAdmin"];

            // Only a null pwd, or one that differs from repeatPwd, is rejected here. An empty pwd
            // with an empty repeatPwd passes and keeps the stored hash through keepPwd below.
            if (Request["pwd"] == null || Request["pwd"] != Request["repeatPwd"])
            {
                return Content("pwd not the same");
            }
            int userId = Convert.ToInt32(Request["UserID"]);
            IUserService userService = new UserService();

            string userNameThis = userService.Find(x => x.ID == userId).UserCode;
            // The account currently coded "admin" cannot take another code. Because both sides are
            // lowercased, "Admin" to "ADMIN" is allowed, but "admin" to "root" returns "update
            // admin".
            if (userNameThis.ToLower() == "admin" && userName.ToLower() != "admin")
            {
                return Content("update admin");
            }

            // A different user (ID not equal to userId) with exactly the new code blocks the edit.
            // The user's own row is excluded, so saving an unchanged code passes. Unlike the admin
            // checks, this comparison is not lowercased.
            User user = userService.Find(x=> x.ID!= userId &&  x.UserCode == userName);
            if (user != null)
            {
                return Content("userName repeat");
            }
            string newPwd = Request["pwd"];
            bool keepPwd = string.IsNullOrEmpty(newPwd);
            User userEntity = userService.GetUser(userId);
            userEntity.rowModifiedDate = DateTime.Now;
            // The password is rehashed only when pwd is non-empty, and it must then be at least 6
            // characters. "abc12" returns "pwd is short"; "abc123" is hashed with MD5 as in
            // AddUser.
            if (!keepPwd)
            {
                //修改密码
                if (Request["pwd"].ToString().Length < 6)
                {
                    return Content("pwd is short");
                }
                userEntity.Password = FormsAuthentication.HashPasswordForStoringInConfigFile((Request["pwd"]).ToString(), "MD5");
            }
            userEntity.RoleID = roleId;
            userEntity.UserCode = userName;
            if (userService.Modify(userEntity) > 0)
            {
                return Content("ok");
            }
            return Content("no");
        }

        public ActionResult DeleteUserSingle()
        {
            if (string.IsNullOrEmpty(Request["id"]))
            {
                return Content("error");
            }
            int id = Convert.ToInt32(Request["id"]);
            IUserService service = new UserService();
            User user = service.GetUser(id);
            // The admin account, matched by case-insensitive code, is refused before Remove is
            // called.
            if (user.UserCode.ToLower() == "admin")
            {
                return Content("can not delete");
            }
            if (service.Remove(user) > 0)
            {
                return Content("ok");
            }
            return Content("error");
        }

        /// <summary>
        /// 删除用户信息
        /// </summary>
        /// <returns>
        /// ok：成功 none：无选择 error：错误
        /// </returns>
        [HttpPost]
        public ActionResult DeleteUsers()
        {
            if (string.IsNullOrEmpty(Request["IDs"]))
            {
                return Content("error");
            }
            IUserService service = new UserService();
            // The admin's ID is looked up once, so the loop below can drop it from the request by
            // number.
            int adminId = service.Find(x=>x.UserCode.ToLower() == "admin").ID;
            bool isAdmin = false;
            string[] IDs = Request["IDs"].Split(',');
            List<int> iIDs = new List<int>();
            int id = 0;
            // Each comma-separated entry goes through int.Parse, so an empty entry, such as the
            // trailing one in "3,7,", throws FormatException. With admin ID 1, "3,1,7" deletes 3
            // and 7 and sets isAdmin.
            for (int i = 0; i < IDs.Length; i++)
            {
                id = int.Parse(IDs[i]);
                if (adminId != id)
                    iIDs.Add(id);
                else
                    isAdmin = true;
            }
            int rows = service.DeleteUsersByIDs(iIDs);
            // Any deleted row gives "ok", even when admin was skipped. "can not delete admin" is
            // reported only when rows is zero and admin was requested; for example, IDs "1" leaves
            // an empty list for DeleteUsersByIDs.
            if (rows > 0)
            {
                return Content("ok");
            }
            if (isAdmin)
                return Content("can not delete admin");
            return Content("error");
        }

        /// <summary>
        /// 批量删除
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult DeleteAll()
        {
            IUserService service = new UserService();
            //得到全部用户（admin和当前用户除外）
            IQueryable<User> queryUsers = service.GetAll();
            List<int> iIDs = new List<int>();
            foreach (User user in queryUsers)
            {
                // Because && short-circuits, Session["User"] is cast only for non-admin users. The
                // cast needs a User stored in the session.
                if (user.UserCode.ToLower() != "admin" && user.ID != ((User)Session["User"]).ID)
                    iIDs.Add(user.ID);
            }
            if (service.DeleteUsersByIDs(iIDs) > 0)
            {
                return Content("ok");
            }
            return Content("error");
        }

        /// <summary>
        /// 冻结用户
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult FreezeUsers()
        {
            if (string.IsNullOrEmpty(Request["IDs"]))
            {
                return Content("error");
            }
            string[] IDs = Request["IDs"].Split(',');
            List<int> iIDs = new List<int>();
            User account = new User();
            // Without a session user, account stays a new User, and the self-exclusion below
            // compares against that object's ID.
            if (Session["User"] != null)
            {
                account = Session["User"] as User;
            }
            int currentID = account.ID;
            int iD = 0;
            int currentCount = 0;
            //解析的ID
            for (int i = 0; i < IDs.Length; i++)
            {
                // An entry equal to the caller's own ID is counted instead of frozen. With current
                // ID 9, "5,9" freezes only 5 and sets currentCount to 1.
                iD = int.Parse(IDs[i]);
                if (currentID != iD)
                    iIDs.Add(iD);
                else
                    currentCount++;
            }
            IUserService service = new UserService();
            List<User> users = new List<User>();
            User user;
            for (int j = 0; j < iIDs.Count; j++)
            {
                user = service.GetUser(iIDs[j]);
                user.Status = "F";//冻结用户
                users.Add(user);
            }
            int rows = service.ModifyUsers(users);
            // As in DeleteUsers, any modified row yields "ok". "can not freeze self" is reported
            // only when no row changed.
            if (rows > 0)
            {
                return Content("ok");
            }
            if (currentCount > 0)
                return Content("can not freeze self");
            return Content("error");
        }

        /// <summary>
        /// 全部冻结所有用户
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult FreezeAll()
        {
            IUserService service = new UserService();
            // Every user is loaded, and the whole list goes to ModifyUsers, including admin and
            // the caller, whose Status is left as it was.
            List<User> users = service.GetAll().ToList<User>();
            foreach (User user in users)
            {
                if (user.UserCode.ToLower() != "admin" && user.ID != ((User)Session["User"]).ID)//admin和当前用户不冻结
                    user.Status = "F";
            }
            if (service.ModifyUsers(users) > 0)
            {
                return Content("ok");
            }
            return Content("error");
        }

        /// <summary>
        /// 解冻用户
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult UNFreezeUsers()
        {
            if (string.IsNullOrEmpty(Request["IDs"]))
            {
                return Content("error");
            }
            string[] IDs = Request["IDs"].Split(',');//得到所有IDs
            List<int> iIDs = new List<int>();//防止出现字符串问题，用int型转化
            for (int i = 0; i < IDs.Length; i++)
            {
                iIDs.Add(int.Parse(IDs[i]));
            }
            IUserService service = new UserService();
            List<User> users = new List<User>();
            //遍历userIDs，
            for (int j = 0; j < iIDs.Count; j++)
            {
                // No self or admin exclusion applies when unfreezing: every listed ID is set back
                // to "N", and int.Parse throws on a non-numeric entry.
                User user = service.GetUser(iIDs[j]);
                user.Status = "N";//解冻用户
                users.Add(user);
            }
            int rows = service.ModifyUsers(users);
            if (rows > 0)
            {
                return Content("ok");
            }
            return Content("error");
        }

        /// <summary>
        /// 全部解冻所有用户
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult UNFreezeAll()
        {
            IUserService service = new UserService();

            // Every user, admin included, is set to "N", and the full list is saved in one call.
            List<User> users = service.GetAll().ToList<User>();
            foreach (User user in users)
            {
                user.Status = "N";//解冻用户
            }

            if (service.ModifyUsers(users) > 0)
            {
                return Content("ok");
            }
            return Content("error");
        }

        /// <summary>
        /// ajax分页，带上查询条件，重新渲染列表
        /// </summary>
        /// <returns></returns>
        public ActionResult GetUserView(int CurrentPageIndex)
        {
            int totalCount;
            // The page size is fixed at 15. Where and Groups are passed unchanged to GetUserList,
            // which also reports the unpaged total through totalCount.
            int currentPageSize = 15;
            string strWhere = Request["Where"];
            string groups = Request["Groups"];
            IUserService userService = new UserService();
            PagedList<UserReport> pageModel = new PagedList<UserReport>();
            pageModel.CurrentPageIndex = CurrentPageIndex;
            //这里查询出来的只是查询OnPageSize条数
            pageModel.DataSource = userService.GetUserList(strWhere, groups, currentPageSize,CurrentPageIndex,out totalCount);//带搜索条件的有某些个选中的查询
            pageModel.TotalRecords = totalCount;
            // PagesNumber receives the number of rows returned for this page, while TotalRecords
            // holds the overall total.
            pageModel.PagesNumber = pageModel.DataSource.Count;
            return PartialView("UserView", pageModel);
        }
    }
}

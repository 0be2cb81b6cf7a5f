/*
 * Checks the login controller against the seeded admin account. It covers counting wrong passwords
 * up to a captcha, refusing frozen accounts, the landing page for each role, password changes and
 * the permission filter. Login posts the form to ProcessUserLogin and reads back the plain-text
 * answer. Because the harness session lasts for the whole test, a successful login makes every
 * later call in that test run as that user.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using MIDENIA.App.BMC.UI.Controllers;
using MIDENIA.Framework.Data;
using MIDENIA.MetaData.Security.Model;
using MIDENIA.Service.Security.Services;
using Xunit;

namespace MIDENIA.App.BMC.UI.Tests
{
    public class LoginTests : Harness
    {
        /// <summary>
        /// Stored password value for the accounts that the tests log into by typing "123456".
        /// </summary>
        private const string Md5Of123456 = "E10ADC3949BA59ABBE56E057F20F883E";

        /// <summary>
        /// Adds the user plus a UserRole row for the same role; user.ID is read after Add, so Add
        /// must fill it in. UserWithoutARoleRowGetsAnAnswer leaves out this row on purpose.
        /// </summary>
        private static User AddUser(string code, int roleId, string status = "N")
        {
            var user = new User { UserCode = code, Password = Md5Of123456, RoleID = roleId, Status = status, DateLogined = DateTime.Now };
            new UserService().Add(user);
            new UserRoleService().Add(new UserRole { UserID = user.ID, RoleID = roleId });
            return user;
        }

        /// <summary>
        /// extra is appended exactly as given and must start with '&amp;'; nothing is URL-encoded,
        /// so a value holding '&amp;' or '=' would be split into other fields.
        /// </summary>
        private string Login(string name, string pwd, string extra = "")
        {
            return Text(Invoke(new LoginController(), "ProcessUserLogin", "UserName=" + name + "&UserPwd=" + pwd + extra));
        }

        [Fact]
        public void AdminLogsInAndWrongPasswordsCountUpToThree()
        {
            // The first two wrong passwords get the same answer; the third answers "loginError and
            // 3", and from then on a captcha code is required.
            Assert.Equal("pwd or Name Error", Login("admin", "bad"));
            Assert.Equal("pwd or Name Error", Login("admin", "bad"));
            Assert.Null(Session["User"]);
            Assert.Equal("loginError and 3", Login("admin", "bad"));

            // GetValidateCode stores the code it draws in Session["ValidateCode"], and the next
            // login sends it back along with isChargeValicode=true.
            Invoke(new LoginController(), "GetValidateCode", method: "GET");
            Assert.Equal("ok", Login("admin", "123456", "&isChargeValicode=true&ValidateCode=" + Session["ValidateCode"]));
            Assert.Equal("admin", ((User)Session["User"]).UserCode);
            Assert.Equal(0, new UserService().Find(u => u.UserCode == "admin").TryTimes);
        }

        [Fact]
        public void FrozenUserIsRefused()
        {
            AddUser("frozen", 1, "F");
            // Status "F" is refused even with the right password, and no user is put in the
            // session.
            Assert.Equal("Account Freezed", Login("frozen", "123456"));
            Assert.Null(Session["User"]);
        }

        [Fact]
        public void CaptchaIsAskedAfterThreeFailuresAndChecked()
        {
            Assert.Equal("ok", Text(Invoke(new LoginController(), "CheckUserForShowValidateCode", "userName=admin")));
            for (int i = 0; i < 3; i++)
            {
                Login("admin", "bad");
            }
            Assert.Equal("show validateCode", Text(Invoke(new LoginController(), "CheckUserForShowValidateCode", "userName=admin")));

            var image = Assert.IsType<FileContentResult>(Invoke(new LoginController(), "GetValidateCode", method: "GET"));
            Assert.Equal("image/jpeg", image.ContentType);
            // FF D8 is the JPEG start-of-image marker, so the body really is JPEG data and not
            // only labelled as JPEG.
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, image.FileContents.Take(2));
            string code = (string)Session["ValidateCode"];
            Assert.Equal(4, code.Length);

            Assert.Equal("Validate error", Login("admin", "123456", "&isChargeValicode=true&ValidateCode=wrong"));
            Assert.Equal("ok", Login("admin", "123456", "&isChargeValicode=true&ValidateCode=" + code));
        }

        [Fact]
        public void CaptchaIsRequiredAfterThreeFailuresAndServesOneLogin()
        {
            for (int i = 0; i < 3; i++)
            {
                Login("admin", "bad");
            }
            Assert.Equal("Validate error", Login("admin", "123456"));

            Invoke(new LoginController(), "GetValidateCode", method: "GET");
            string code = (string)Session["ValidateCode"];
            // The code is used up on this failed try, so the same code is refused at the next
            // login even though the password is right.
            Assert.Equal("loginError and 3", Login("admin", "bad", "&isChargeValicode=true&ValidateCode=" + code));
            Assert.Equal("show validateCode", Text(Invoke(new LoginController(), "CheckUserForShowValidateCode", "userName=admin")));
            Assert.Equal("Validate error", Login("admin", "123456", "&isChargeValicode=true&ValidateCode=" + code));
        }

        [Fact]
        public void OldFailuresAreForgottenAfterADay()
        {
            var service = new UserService();
            var admin = service.Find(u => u.UserCode == "admin");
            // Three failures with the last login two days back: asking whether to show the captcha
            // answers "ok" and resets the count to 0.
            admin.TryTimes = 3;
            admin.DateLogined = DateTime.Now.AddDays(-2);
            service.Modify(admin);

            Assert.Equal("ok", Text(Invoke(new LoginController(), "CheckUserForShowValidateCode", "userName=admin")));
            Assert.Equal(0, new UserService().Find(u => u.UserCode == "admin").TryTimes);
        }

        [Fact]
        public void LandingPageFollowsTheRole()
        {
            Login("admin", "123456");
            Assert.Equal("/Statistics/Homedashboard", Text(Invoke(new LoginController(), "JumpFirstMenu")));

            var menu = new Menu { MenuName = "用户管理", MenuUrl = "/User/UserList?m=1", MenuType = "P" };
            new MenuService().Add(menu);
            new RoleMenuService().Add(new RoleMenu { RoleID = 2, MenuID = menu.ID, AppCode = "C002" });
            AddUser("clerk", 2);
            Login("clerk", "123456");
            // The clerk's role has this menu granted under C002, and the landing page is the
            // menu's URL with "&appCode=C002" added after the existing "?m=1".
            Assert.Equal("/User/UserList?m=1&appCode=C002", Text(Invoke(new LoginController(), "JumpFirstMenu")));
        }

        [Fact]
        public void PasswordChangeThenLoginWithTheNewOne()
        {
            Login("admin", "123456");
            // userID=1 is the seeded admin. A wrong old password answers "No SincePwd" and two
            // different new passwords answer "not same"; neither of these changes the password.
            Assert.Equal("No SincePwd", Text(Invoke(new LoginController(), "UpdatePWD", "userID=1&sincePWD=bad&pwdFirst=654321&PwdNext=654321")));
            Assert.Equal("not same", Text(Invoke(new LoginController(), "UpdatePWD", "userID=1&sincePWD=123456&pwdFirst=654321&PwdNext=111111")));
            Assert.Equal("ok", Text(Invoke(new LoginController(), "UpdatePWD", "userID=1&sincePWD=123456&pwdFirst=654321&PwdNext=654321")));

            // LoginOff clears the session user and redirects to the Login action; after that, only
            // the new password is accepted.
            var redirect = Assert.IsType<RedirectToRouteResult>(Invoke(new LoginController(), "LoginOff", method: "GET"));
            Assert.Equal("Login", redirect.RouteValues["action"]);
            Assert.Null(Session["User"]);
            Assert.Equal("pwd or Name Error", Login("admin", "123456"));
            Assert.Equal("ok", Login("admin", "654321"));
        }

        [Fact]
        public void PasswordIsChangedOnlyForTheLoggedInUser()
        {
            // With no one logged in, the change is refused even with the right old password, and
            // the old password still works afterwards.
            Assert.Equal("No SincePwd", Text(Invoke(new LoginController(), "UpdatePWD", "userID=1&sincePWD=123456&pwdFirst=654321&PwdNext=654321")));
            Assert.Equal("ok", Login("admin", "123456"));
        }

        [Fact]
        public void UserWithoutARoleRowGetsAnAnswer()
        {
            // JumpFirstMenu answers "error" when there is no session user and, further down, for a
            // user with no UserRole row; the home page still opens for that user.
            Assert.Equal("error", Text(Invoke(new LoginController(), "JumpFirstMenu")));
            new UserService().Add(new User { UserCode = "norole", Password = Md5Of123456, RoleID = 2, Status = "N", DateLogined = DateTime.Now });
            Login("norole", "123456");
            Assert.Equal("error", Text(Invoke(new LoginController(), "JumpFirstMenu")));
            Assert.IsType<ViewResult>(Invoke(new HomeController(), "Index", method: "GET"));
        }

        [Fact]
        public void PermissionFilterGuardsAuthorizedPages()
        {
            // With no session user, a normal request is redirected to the login page, while an
            // AJAX request gets JSON whose Content is "Unauthorized".
            Assert.Equal("/Login/Login", Assert.IsType<RedirectResult>(Invoke(new HomeController(), "Index", method: "GET")).Url);
            var json = Assert.IsType<JsonResult>(Invoke(new HomeController(), "Index", method: "GET", ajax: true));
            Assert.Equal("Unauthorized", ((MIDENIA.Framework.MetaData.Messaging.JsonResponse)json.Data).Content);

            // The type is written out in full because a bare Action would be ambiguous with
            // System.Action. Once Home/About is registered as an action, a role can open it only
            // through a granted menu linked to that action.
            var action = new MIDENIA.MetaData.Security.Model.Action { ControllerName = "Home", ActionName = "About" };
            new ActionService().Add(action);
            AddUser("clerk", 2);
            Login("clerk", "123456");
            // The clerk is sent to the error page for the registered About, while Index, which has
            // no Action row, opens normally.
            Assert.Equal("/Error/Error", Assert.IsType<RedirectResult>(Invoke(new HomeController(), "About", method: "GET")).Url);
            Assert.IsType<ViewResult>(Invoke(new HomeController(), "Index", method: "GET"));

            var menu = new Menu { MenuName = "关于", MenuUrl = "/Home/About?m=1", MenuType = "P" };
            new MenuService().Add(menu);
            new MenuActionService().Add(new MenuAction { MenuID = menu.ID, ActionID = action.ID });
            new RoleMenuService().Add(new RoleMenu { RoleID = 2, MenuID = menu.ID, AppCode = "PLATFORM" });
            Assert.IsType<ViewResult>(Invoke(new HomeController(), "About", method: "GET"));

            Login("admin", "123456");
            Assert.IsType<ViewResult>(Invoke(new HomeController(), "About", method: "GET"));
        }
    }
}

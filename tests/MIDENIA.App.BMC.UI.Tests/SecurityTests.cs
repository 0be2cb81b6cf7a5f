/*
 * Tests the user, role, navigation, contact and action-script actions of UserController,
 * RoleController, NavigateController and SystemController. Each test starts logged in as admin and
 * reads results back through UserService, RoleService, UserRoleService and RoleMenuService.
 * AddUser posts the add form and returns its text answer, and UserID finds the new user's ID by
 * code so later calls can address that user. The tests rely on admin having ID 1 and role 1
 * existing, and on the first role added in a test getting ID 2.
 */
using System.IO;
using System.Linq;
using System.Web.Mvc;
using MIDENIA.App.BMC.UI.Controllers;
using MIDENIA.Framework.MetaData.Messaging;
using MIDENIA.Framework.Web.Mvc;
using MIDENIA.MetaData.Security.Model;
using MIDENIA.MetaData.Security.Report;
using MIDENIA.Service.Security.Services;
using Newtonsoft.Json;
using Xunit;

namespace MIDENIA.App.BMC.UI.Tests
{
    public class SecurityTests : Harness
    {
        public SecurityTests()
        {
            // Every test acts as admin, user 1, unless it logs in as someone else.
            Invoke(new LoginController(), "ProcessUserLogin", "UserName=admin&UserPwd=123456");
        }

        /// <summary>
        /// Both passwords default to the same value, so callers pass them only when they test a
        /// mismatch.
        /// </summary>
        private string AddUser(string code, int roleId, string pwd = "123456", string repeat = "123456")
        {
            return Text(Invoke(new UserController(), "AddUser", "RoleID=" + roleId + "&UserCode=" + code + "&Password=" + pwd + "&RepeatPassword=" + repeat));
        }

        private int UserID(string code)
        {
            return new UserService().Find(u => u.UserCode == code).ID;
        }

        [Fact]
        public void UsersAreAddedListedAndEdited()
        {
            // A role value that is not an ID answers "chose role" before anything else is checked.
            Assert.Equal("chose role", Text(Invoke(new UserController(), "AddUser", "RoleID=请选择…")));
            // Mismatched passwords are refused. After that, code kf may be added only once.
            Assert.Equal("pwd not the same", AddUser("kf", 1, "123456", "654321"));
            Assert.Equal("ok", AddUser("kf", 1));
            Assert.Equal("repeat", AddUser("kf", 1));
            // Adds role 2 with a single platform menu, for kf2 to hold.
            Text(Invoke(new RoleController(), "AddRole", "RoleName=客服&sendCheckDatas=0_2"));
            Assert.Equal("ok", AddUser("kf2", 2));

            // Grouping by RoleID-2 finds only kf2, with its role's name joined into the report
            // row.
            var page = Assert.IsType<PartialViewResult>(Invoke(new UserController(), "GetUserView", "CurrentPageIndex=1&Groups=RoleID-2", "GET"));
            var list = (PagedList<UserReport>)page.Model;
            Assert.Equal(1, list.TotalRecords);
            Assert.Equal("客服", list.DataSource.Single().RoleName);
            // A raw Where clause filters by code prefix and matches both kf and kf2.
            Assert.Equal(2, ((PagedList<UserReport>)((PartialViewResult)Invoke(new UserController(), "GetUserView", "CurrentPageIndex=1&Where=UserCode LIKE 'kf%'", "GET")).Model).TotalRecords);

            int id = UserID("kf");
            var json = Assert.IsType<JsonResult>(Invoke(new UserController(), "GetUserInfo", "userId=" + id, "GET"));
            Assert.Equal("kf", ((User)json.Data).UserCode);
            // This suffix is for edits that send no new password. It ends at UserID= so each call
            // can append the target ID.
            string edit = "&pwd=&repeatPwd=&UserID=";
            // The edit is refused for the admin (ID 1), for a code another user already has, and
            // for a two-character password.
            Assert.Equal("update admin", Text(Invoke(new UserController(), "EditUser", "RoleID=1&UserCode=boss" + edit + "1")));
            Assert.Equal("userName repeat", Text(Invoke(new UserController(), "EditUser", "RoleID=1&UserCode=kf2" + edit + id)));
            Assert.Equal("pwd is short", Text(Invoke(new UserController(), "EditUser", "RoleID=1&UserCode=kf&pwd=12&repeatPwd=12&UserID=" + id)));
            // A valid edit changes both the user's code and the RoleID in its user-role row.
            Assert.Equal("ok", Text(Invoke(new UserController(), "EditUser", "RoleID=2&UserCode=kefu" + edit + id)));
            Assert.Equal(2, new UserRoleService().Find(r => r.UserID == id).RoleID);
            Assert.Equal("kefu", new UserService().GetUser(id).UserCode);
        }

        [Fact]
        public void UsersAreFrozenAndDeletedButAdminAndSelfAreKept()
        {
            AddUser("a", 1);
            AddUser("b", 1);
            int a = UserID("a"), b = UserID("b");
            // A list holding only the logged-in admin is refused. In a mixed list admin is skipped
            // and stays N, while the others are frozen to F.
            Assert.Equal("can not freeze self", Text(Invoke(new UserController(), "FreezeUsers", "IDs=1")));
            Assert.Equal("ok", Text(Invoke(new UserController(), "FreezeUsers", "IDs=1," + a)));
            Assert.Equal("F", new UserService().GetUser(a).Status);
            Assert.Equal("N", new UserService().GetUser(1).Status);
            // Unfreezing sets the status back to N.
            Assert.Equal("ok", Text(Invoke(new UserController(), "UNFreezeUsers", "IDs=" + a)));
            Assert.Equal("N", new UserService().GetUser(a).Status);

            // Deleting admin alone, whether singly or as a list, is refused. In a list with
            // others, admin is kept and the rest are deleted, role rows included.
            Assert.Equal("can not delete", Text(Invoke(new UserController(), "DeleteUserSingle", "id=1")));
            Assert.Equal("ok", Text(Invoke(new UserController(), "DeleteUserSingle", "id=" + a)));
            Assert.Equal("can not delete admin", Text(Invoke(new UserController(), "DeleteUsers", "IDs=1")));
            Assert.Equal("ok", Text(Invoke(new UserController(), "DeleteUsers", "IDs=1," + b)));
            Assert.Equal(new[] { "admin" }, new UserService().GetAll().Select(u => u.UserCode));
            Assert.Null(new UserRoleService().Find(r => r.UserID == b));
        }

        [Fact]
        public void FreezeAllAndDeleteAllKeepAdminAndSelf()
        {
            AddUser("a", 1);
            AddUser("b", 1);
            int a = UserID("a"), b = UserID("b");
            // Logs in as a, so a is the self that FreezeAll and DeleteAll must keep alongside
            // admin.
            Invoke(new LoginController(), "ProcessUserLogin", "UserName=a&UserPwd=123456");
            // The user info returned as JSON carries no password.
            Assert.Null(((User)((JsonResult)Invoke(new UserController(), "GetUserInfo", "userId=" + a, "GET")).Data).Password);

            Assert.Equal("ok", Text(Invoke(new UserController(), "FreezeAll")));
            // Only b is frozen, because admin and the logged-in user a stay N.
            Assert.Equal("N|N|F", new UserService().GetUser(1).Status + "|" + new UserService().GetUser(a).Status + "|" + new UserService().GetUser(b).Status);
            Assert.Equal("ok", Text(Invoke(new UserController(), "DeleteAll")));
            Assert.Equal(new[] { "a", "admin" }, new UserService().GetAll().Select(u => u.UserCode).OrderBy(c => c));
        }

        [Fact]
        public void RolesAreAddedEditedAndDeletedWithTheirMenus()
        {
            // A role needs at least one menu, and a name that matches an existing role is refused.
            Assert.Equal("no menus", Text(Invoke(new RoleController(), "AddRole", "RoleName=客服")));
            Assert.Equal("repeat", Text(Invoke(new RoleController(), "AddRole", "RoleName=平台管理员&sendCheckDatas=0_2")));
            // In each pair the part before the underscore picks the app: 0 is stored as PLATFORM
            // and 2 as C001 here. The part after the underscore is the menu ID.
            Assert.Equal("ok", Text(Invoke(new RoleController(), "AddRole", "RoleName=客服&sendCheckDatas=0_2,2_3")));
            var menus = new RoleMenuService().Filter(r => r.RoleID == 2).OrderBy(r => r.MenuID).ToList();
            Assert.Equal(new[] { "PLATFORM:2", "C001:3" }, menus.Select(r => r.AppCode + ":" + r.MenuID));

            var json = Assert.IsType<JsonResult>(Invoke(new RoleController(), "EditRole", "roleId=2", "GET"));
            Assert.Equal("客服", ((Role)json.Data).RoleName);
            // Editing renames the role and replaces its menus, so only menu 4 remains.
            Assert.Equal("ok", Text(Invoke(new RoleController(), "EditRole", "EditRoleID=2&EditRoleName=售后&EditsendCheckDatas=0_4")));
            Assert.Equal("售后", new RoleService().GetRole(2).RoleName);
            Assert.Equal(new[] { 4 }, new RoleMenuService().Filter(r => r.RoleID == 2).Select(r => r.MenuID));
            // Two roles now exist: role 1 and the renamed role 2.
            var page = (PagedList<Role>)((PartialViewResult)Invoke(new RoleController(), "GetRoleView", "CurrentPageIndex=1", "GET")).Model;
            Assert.Equal(2, page.TotalRecords);

            Text(Invoke(new RoleController(), "AddRole", "RoleName=仓库&sendCheckDatas=0_2"));
            AddUser("kf", 2);
            // A role with a bound user cannot be deleted. In a batch, unbound role 3 is deleted
            // along with its menus, and the answer notes that some roles were bound.
            Assert.Equal("bind user", Text(Invoke(new RoleController(), "DeleteRole", "roleID=2")));
            Assert.Equal("ok but bind user", Text(Invoke(new RoleController(), "DeleteRoles", "IDs=2,3")));
            Assert.Null(new RoleService().GetRole(3));
            Assert.Empty(new RoleMenuService().Filter(r => r.RoleID == 3));
            // A batch made only of bound roles is refused outright.
            Assert.Equal("can not delete", Text(Invoke(new RoleController(), "DeleteRoles", "IDs=2")));
        }

        [Fact]
        public void PermissionTreesCheckTheRolesMenus()
        {
            Text(Invoke(new RoleController(), "AddRole", "RoleName=客服&sendCheckDatas=0_2,2_3"));
            // The edit tree marks the role's platform menus as checked: menu 2 is checked, and
            // menu 3 is listed without the mark.
            string platform = Text(Invoke(new RoleController(), "ReturnPlatFormMenusForEdit", "role_ID=2", "GET"));
            Assert.Contains("checked='checked' dir='son' id='PLATFORMSon|0_2'", platform);
            Assert.Contains("dir='son' id='PLATFORMSon|0_3'", platform);
            Assert.DoesNotContain("checked='checked' dir='son' id='PLATFORMSon|0_3'", platform);
            // The add trees list the platform menus, and list the apps by their titles.
            Assert.Contains("id='PLATFORMSon|0_4'", Text(Invoke(new RoleController(), "ReturnPlatFormMenusForAdd", "", "GET")));
            Assert.Contains("<label for='App2'>微商城</label>", Text(Invoke(new RoleController(), "ReturnAppMenusForAdd", "", "GET")));
        }

        [Fact]
        public void NavigationShowsOnlyTheRolesMenus()
        {
            Text(Invoke(new RoleController(), "AddRole", "RoleName=客服&sendCheckDatas=0_2,0_4"));
            // Role 2 holds menus 2 and 4, which sit under parent 1. Its PLATFORM top level is
            // therefore just menu 1, and it has no C001 menus, so that app answers an empty array.
            var top = JsonConvert.DeserializeObject<Menu[]>(Text(Invoke(new NavigateController(), "GetParentMenuByRoleIDAndAppCode", "roleID=2&appCode=PLATFORM")));
            Assert.Equal(new[] { 1 }, top.Select(m => m.ID));
            // The left menu comes back as a JsonResponse whose Content is itself a JSON array, so
            // it is parsed twice.
            var answer = JsonConvert.DeserializeObject<JsonResponse>(Text(Invoke(new NavigateController(), "GetLeftMenu", "roleID=2&appCode=PLATFORM&parentID=1")));
            Assert.Equal(new[] { 2, 4 }, JsonConvert.DeserializeObject<Menu[]>(answer.Content).Select(m => m.ID));
            Assert.Equal("[]", Text(Invoke(new NavigateController(), "GetParentMenuByRoleIDAndAppCode", "roleID=2&appCode=C001")));
        }

        [Fact]
        public void ContactIsSavedAndShown()
        {
            // Province, city and district are posted as name fields but read back as IDs: CityName
            // 12 becomes CityID 12.
            Assert.Equal("ok", Text(Invoke(new SystemController(), "EditContact", "CompanyName=ACME&Contacts=Li&Tel=1&Mobile=2&ProvinceName=11&CityName=12&DistrictName=13&Address=Road")));
            var view = Assert.IsType<ViewResult>(Invoke(new SystemController(), "SystemContact", "", "GET"));
            var contact = (Contact)view.ViewData["Contact"];
            Assert.Equal("ACME|Li|12|Road", contact.CompanyName + "|" + contact.Contacts + "|" + contact.CityID + "|" + contact.Address);
        }

        [Fact]
        public void ActionScriptsAreWrittenToTheConfiguredFile()
        {
            // The settings Web.config gives the program, here pointing into the test's MapPath folder.
            SetAppSetting("ActionScriptFile", "~/action.txt");
            // Reflect reads the assembly at this path. The copy below places the controller
            // assembly there.
            SetAppSetting("ReflectAssembly", "~/MIDENIA.App.BMC.UI.dll");
            // The action file is deleted first, so the asserts see only what this run writes.
            string file = Path.Combine(Path.GetTempPath(), "action.txt");
            File.Delete(file);
            // Each written row names the action, its controller and a Controller-Action key.
            Assert.Equal("ok", Text(Invoke(new RoleController(), "insertAction", "", "GET")));
            Assert.Contains("','User','User-UserList", File.ReadAllText(file));

            // Overwrites any earlier copy so that Reflect inspects the current build.
            File.Copy(typeof(RoleController).Assembly.Location, Path.Combine(Path.GetTempPath(), "MIDENIA.App.BMC.UI.dll"), true);
            Assert.IsType<ViewResult>(Invoke(new RoleController(), "Reflect", "", "GET"));
            Assert.Contains("('ProcessUserLogin','Login','Login-ProcessUserLogin'", File.ReadAllText(file));
        }
    }
}

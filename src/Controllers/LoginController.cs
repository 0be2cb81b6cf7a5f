/*
 * Runs the login flow of an MVC site: a captcha image stores its code in session, a pre-check
 * tells the page whether that captcha is needed, and login then checks captcha, credentials and
 * account status while counting failed tries in the user record. A successful login puts the user
 * in Session["User"]. Menu redirection, logout and password change all read that session user.
 * Three or more failures within 24 hours of DateLogined make the captcha mandatory. A
 * shortcut-file writer and a registry path walker sit alongside the login actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Web;
using System.Web.Mvc;
using MIDENIA.MetaData.Security.Model;
using MIDENIA.Service.Security.Services;
using MIDENIA.Service.Security.Services.Interfaces;
using MIDENIA.Service.Market.Services;
using MIDENIA.App.BMC.UI.Utils;
using System.Data;

namespace MIDENIA.App.BMC.UI.Controllers
{
    public class LoginController : Controller
    {
        // GET: /Login/

        public ActionResult Login()
        {
            return View();
        }

        /// <summary>
        /// 登录成功之后跳转根据权限跳转到第一个菜单
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult JumpFirstMenu()
        {
            // The URL stays empty until a branch finds a target, and the Length checks below use
            // that to decide whether to return it.
            string url = "";
            IMenuService menuService = new MenuService();
            IRoleMenuService roleMenuService = new RoleMenuService();
            
            // Without a session user, a blank User is used, so the role lookup still runs, with
            // that object's ID.
            User CurrentUser = new User();
            if (Session["User"] != null)
            {
                CurrentUser = Session["User"] as User;
            }

            #region 判断是否为平台人员登录
            IUserRoleService iUserRoleService = new UserRoleService();
            // Only the single UserRole that Find returns decides the menu; with none the client
            // gets "error".
            UserRole userrole = iUserRoleService.Find(x => x.UserID == CurrentUser.ID);
            if (userrole == null)
            {
                return Content("error");
            }

            // Role ID 1 goes straight to the dashboard and skips the menu search below.
            if (userrole.RoleID == 1)
            {
                url = "/Statistics/Homedashboard";
            }
 
            if (url.Length>0)
            {
                return Content(url);
            }
            #endregion

            List<RoleMenu> roleMenus = roleMenuService.Filter(x => x.RoleID == userrole.RoleID).ToList();
            IEnumerable<string> appCodeRoles = roleMenus.Select(x=>x.AppCode); 
            int firstMenuID = 0;
            IShopService shopservice = new ShopService();
            // For roles without PLATFORM menus, the order of this list decides which product's
            // menus are tried first.
            List<MIDENIA.MetaData.Market.Model.Opened> openeds = shopservice.GetImpowerOpenedForProduct();

            string openedCode = "";

            // PLATFORM wins over every opened product code, and its lowest MenuID is chosen, e.g.
            // MenuIDs 12, 5 and 9 give 5.
            if (appCodeRoles.Contains("PLATFORM"))
            {
                 firstMenuID = roleMenus.Where(x => x.AppCode == "PLATFORM").OrderBy(x=>x.MenuID).Select(x => x.MenuID).ToList()[0];

                 openedCode = "PLATFORM";
            }
            else
            {
                //具有租用权限并且有子菜单
                foreach (var opened in openeds)
                {
                    // The first opened product, in list order, that has at least one menu for this
                    // role wins, and the loop stops there.
                    List<int> menuIDs = roleMenus.Where(x => x.AppCode == opened.Code).OrderBy(x => x.MenuID).Select(x => x.MenuID).ToList();
                    if (menuIDs.Count() > 0)
                    {
                        firstMenuID = menuIDs[0];
                        openedCode = opened.Code;
                        break;
                    }

                }
            }

            // If nothing matched, firstMenuID stays 0, and a missing menu leaves url empty, which
            // returns "error".
            Menu firstMenu = menuService.Find(x => x.ID == firstMenuID);
            url = firstMenu != null ? firstMenu.MenuUrl : "";
            if (url.Length>0)
            {
                // The parameter starts with "&", so the stored MenuUrl is expected to already
                // carry a query string.
                url += "&appCode=" + openedCode;
                return Content(url);
            }
            

            return Content("error");
        }

        /// <summary>
        /// 用户登录一定次数之后显示输入验证码
        /// </summary>
        /// <returns></returns>
        public ActionResult CheckUserForShowValidateCode()
        {
            // When userName is empty the lookup is skipped and user stays a new User rather than
            // null, so the check below runs on its default values.
            string userName = Request["userName"] != null ? Request["userName"] : "";
            IUserService iUserService = new UserService();
            User user = new User();

            if (!string.IsNullOrEmpty(userName))
            {
                user = iUserService.Find(x => x.UserCode == userName);
            }
            
            if (user != null)
            {
                // The window is 24 hours from DateLogined, not a calendar day, e.g. 10 hours ago
                // with TryTimes 3 returns "show validateCode", while 30 hours ago resets the
                // counter.
                TimeSpan timeSpan = DateTime.Now - user.DateLogined;//计算时差

                //如果最后一次登录和本次登录不是同一天，则将tryTime设置为0
                if (timeSpan < (DateTime.Now.AddDays(1) - DateTime.Now))
                {
                    if (user.TryTimes>=3)
                    {
                        return Content("show validateCode");
                    }
                }
                else
                {
                    iUserService.ClearTryTimes(userName);
                }
                
            }
            // Unknown user names also get "ok", the same as accounts under the threshold.
            return Content("ok");
        }

        public ActionResult ProcessUserLogin()
        {
            //获取前台传回的验证码（前台传入是否有验证码；一天内输错3次以上的账户总要验证码）
            string isChargeValicode = Request["isChargeValicode"] != null ? Request["isChargeValicode"] : "";

            string validateCode;
            // The server applies the same 24-hour, three-try rule itself, so such an account needs
            // the captcha even when the page sends no flag.
            User triedUser = new UserService().Find(x => x.UserCode == Request["UserName"]);

            if (isChargeValicode=="true" || (triedUser != null && triedUser.TryTimes >= 3 && DateTime.Now - triedUser.DateLogined < TimeSpan.FromDays(1)))
            {
                validateCode = Request["ValidateCode"];
                // The comparison is exact and case-sensitive, and fails when no code was ever
                // issued or it was already used.
                if (validateCode == null || Session["ValidateCode"] == null || validateCode != Session["ValidateCode"].ToString())
                {
                    return Content("Validate error");//Validate error
                }
                //验证码只用一次
                Session["ValidateCode"] = null;
            }
            
            string userName = Request["UserName"]!= null ? Request["UserName"].ToString() : "";
            string pwd = Request["UserPwd"] != null ? Request["UserPwd"].ToString() : "";

            IUserService iService = new UserService();

            // UserLogin returns null for a wrong name or password.
            User user = iService.UserLogin(userName, pwd);
            //登录错误
            if (user == null)
            {
                //增加一次失败次数
                int tryTimes = iService.PlusTryTime(userName);
                //输入密码错误达到3次以上
                if (tryTimes >=3)
                {
                    // PlusTryTime returns the new count, e.g. TryTimes 2 becomes 3 here and yields
                    // this message instead of "pwd or Name Error".
                    return Content("loginError and 3");
                }
                
                return Content("pwd or Name Error");
            }

            //判断用户是否冻结
            if (user.Status == "F")
            {
                //增加一次失败次数
                int tryTimes = iService.PlusTryTime(userName);
                //输入密码错误达到3次以上
                if (tryTimes >= 3)
                {
                    // A frozen account with the right password still adds a failure, so it can
                    // also reach the captcha threshold.
                    return Content("loginError and 3");
                }
                return Content("Account Freezed");
            }

            //成功之后清除登录失败时该账户的登录次数TryTime
            Session["User"] = user;
            // The counter is reset only after the user is stored in session, so a successful login
            // starts the next day's count from zero.
            iService.ClearTryTimes(userName);

            return Content("ok");
        }


        /// <summary>
        /// 获取验证码
        /// </summary>
        /// <returns></returns>
        public ActionResult GetValidateCode()
        {
            // Each call makes a new 4-character code and replaces the one in session, so only the
            // latest image matches at login.
            ValidataCode validateCode = new ValidataCode();
            string code = validateCode.CreateValidateCode(4);

            Session["ValidateCode"] = code;
            byte[] bytes = validateCode.CreateValidateGraphic(code);

            return File(bytes, @"image/jpeg");
        }

        /// <summary>
        /// 注销并返回登录界面
        /// </summary>
        /// <returns></returns>
        public ActionResult LoginOff()
        {
            // Only the User key is cleared; other session values such as ValidateCode stay.
            if (Session["User"] != null)
            {
                Session["User"] = null;
            }
            
            return RedirectToAction("Login", "Login");
        }


        /// <summary>
        /// 欢迎页
        /// </summary>
        /// <returns></returns>
        public ActionResult WelComePage()
        {
            return View();
        }

        /// <summary>
        /// 修改密码页面
        /// </summary>
        /// <returns></returns>
        public ActionResult UpdatePWD()
        {
            // Without a logged-in user the change-password page is replaced by the error page.
            if (Session["User"] == null)
            {
                return RedirectToAction("Error", "Error");
            }

            User user = Session["User"] as User;
            ViewData["User"] = user;
            return View();
        }


        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="collection"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult UpdatePWD(FormCollection collection)
        {

            string sincePWD = Request["sincePWD"];
            var pwdFirst = Request["pwdFirst"];
            var PwdNext = Request["PwdNext"];

            // All three fields are required before any database work is done.
            if (string.IsNullOrEmpty(pwdFirst) || string.IsNullOrEmpty(PwdNext) || string.IsNullOrEmpty(sincePWD))
            {
                return Content("pwd empty");
            }
            //只能修改当前登录用户的密码
            int userID = Session["User"] != null ? (Session["User"] as User).ID : 0;

            IUserService iService = new UserService();
            // The old password is hashed the same way the new one is saved below, so it can be
            // compared with the stored value; with no session user, userID is 0.
            sincePWD = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(sincePWD, "MD5");

            //查看原来密码是否正确
            User user = iService.Find(u => u.ID == userID && u.Password == sincePWD);
            // A wrong old password and a missing session user both give "No SincePwd", and this is
            // checked before the two new passwords are compared.
            if (user == null)
            {
                return Content("No SincePwd");
            }


            if (pwdFirst != PwdNext)
            {
                return Content("not same");
            }
            else
            {

                //修改此用户的密码
                User updateUser = iService.Find(u => u.ID == userID);

                // The user is loaded again and the new hash is saved through a UserRepository
                // created here.
                updateUser.Password = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(PwdNext, "MD5");

                MIDENIA.Service.Security.Repositories.UserRepository repository = new MIDENIA.Service.Security.Repositories.UserRepository();

                repository.Modify(updateUser);

                // A save that changes no rows returns "error".
                if (repository.SaveChanges() >0)
                {
                    return Content("ok");
                }
                else
                {
                    return Content("error");
                }
            }

        }

        public ActionResult Shortcut()
        {
            // CreateShortcut discards any exception, so the response is "OK" whether or not the
            // file was written.
            CreateShortcut("WebStore", "demo.store.example");
            return Content("OK");
        }

        public static void CreateShortcut(string Title, string URL)
        {
            try
            {
                //桌面路径
                string SpecialFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);

                CreateShortcutFile(Title, URL, SpecialFolder);
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// 创建快捷方式
        /// </summary>
        /// <param name="Title"></param>
        /// <param name="URL"></param>
        /// <param name="SpecialFolder"></param>
        private static void CreateShortcutFile(string Title, string URL, string SpecialFolder)
        {
            // The file goes where the ShortcutFolder setting points, mapped to a server path, e.g.
            // "~/Shortcuts/" and Title "WebStore" give "~/Shortcuts/WebStore.url".
            string _writePath = System.Web.Hosting.HostingEnvironment.MapPath(System.Configuration.ConfigurationManager.AppSettings["ShortcutFolder"] + Title + ".url");

            try
            {
                // CreateText overwrites any existing file of the same name.
                System.IO.StreamWriter sw = System.IO.File.CreateText(_writePath);
                sw.WriteLine("[DEFAULT]");
                sw.WriteLine("BASEURL=" + URL);
                sw.WriteLine("[{000214A0-0000-0000-C000-000000000046}]");
                sw.WriteLine("Prop3=19,2");
                // In the InternetShortcut section, URL is the target, and IconFile adds
                // "favicon.ico" directly to it, so URL needs a trailing "/" for a usable icon
                // path.
                sw.WriteLine("[InternetShortcut]");
                sw.WriteLine("URL=" + URL);
                sw.WriteLine("IDList=");
                sw.WriteLine("IconFile=" + URL + "favicon.ico");
                sw.WriteLine("IconIndex=1");
                sw.Close();
            }
            catch (Exception)
            {
            }
        }

        private static Microsoft.Win32.RegistryKey OpenRegistryPath(Microsoft.Win32.RegistryKey root, string path)
        {
            // The first character is dropped and a "/" is appended so that the loop also opens the
            // last segment, e.g. "/SOFTWARE/App" opens SOFTWARE, then App; an empty path makes
            // Remove throw.
            path = path.Remove(0, 1) + "/";
            while (path.IndexOf("/") != -1)
            {
                // OpenSubKey returns null for a missing subkey, so a later segment would then
                // throw NullReferenceException.
                root = root.OpenSubKey(path.Substring(0, path.IndexOf("/")));
                path = path.Remove(0, path.IndexOf("/") + 1);
            }
            return root;
        }
    }
}

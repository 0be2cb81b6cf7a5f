using System;
using System.IO;
using System.Web.Mvc;
using MIDENIA.App.BMC.UI.Controllers;
using MIDENIA.Framework.Logging;

namespace MIDENIA.App.BMC.UI.Tests
{
    /// <summary>
    /// Tests of WeiXinManageController against the WeChat API stand-in (stubs/WeiXinApi), started once here with its
    /// followers; Kept is the file of what it was sent. Each test starts logged in as the admin.
    /// </summary>
    public abstract class WeiXinHarness : Harness
    {
        protected static readonly string Kept = Path.Combine(Path.GetTempPath(), "weixin-kept-" + Guid.NewGuid().ToString("N") + ".json");

        private static readonly string Url = "http://127.0.0.1:" + FreePort() + "/";

        static WeiXinHarness()
        {
            WeiXinApi.Program.Start(Url, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "followers.json"), Kept);
        }

        protected WeiXinHarness()
        {
            Invoke(new LoginController(), "ProcessUserLogin", "UserName=admin&UserPwd=123456");
            // The setting Web.config gives the program, here pointing at the stand-in started above; set once the
            // settings are loaded (the first database use and log4net's configuration load them anew).
            LoggingFactory.GetLogger();
            SetAppSetting("WeiXinApiUrl", Url);
        }

        protected ActionResult Do(string action, string values = "", string method = "POST")
        {
            return Invoke(new WeiXinManageController(), action, values, method);
        }

        protected string Run(string action, string values = "")
        {
            return Text(Do(action, values));
        }
    }
}

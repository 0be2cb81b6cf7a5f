/*
 * Serves the dashboard page shown after platform staff sign in, rendering its default view.
 */
using System.Web.Mvc;
using MIDENIA.App.BMC.UI.Infrastructure;

namespace MIDENIA.App.BMC.UI.Controllers
{
    public class StatisticsController : AuthorizedController
    {
        /// <summary>
        /// 平台人员登录后的首页
        /// </summary>
        public ActionResult Homedashboard()
        {
            return View();
        }
    }
}

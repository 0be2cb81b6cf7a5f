/*
 * Renders the AutoRefresh index view for controllers requiring a signed-in user, passing no data.
 */
using System;
using System.Web;
using System.Web.Mvc;
using MIDENIA.App.BMC.UI.Infrastructure;

namespace MIDENIA.App.BMC.UI.Controllers
{
    public class AutoRefreshController : AuthorizedController
    {
        // GET: /AutoRefresh/

        public ActionResult Index()
        {
            return View();
        }
    }
}

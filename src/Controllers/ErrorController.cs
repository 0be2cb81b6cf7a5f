/*
 * Serves the error pages: Index and Error each return their default view without a model or
 * ViewData.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace MIDENIA.App.BMC.UI.Controllers
{
    public class ErrorController : Controller
    {
        //
        // GET: /Error/

        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// 通用错误提示
        /// </summary>
        /// <returns></returns>
        public ActionResult Error() 
        {
            return View();
        }

    }
}

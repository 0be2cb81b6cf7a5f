/*
 * Renders three plain views, Index, About and OrderTest; Index also passes a fixed welcome message
 * to its view through ViewData.
 */
using System;
using System.Web;
using System.Web.Mvc;
using MIDENIA.App.BMC.UI.Infrastructure;

namespace MIDENIA.App.BMC.UI.Controllers
{
    [HandleError]
    public class HomeController : AuthorizedController
    {
        public ActionResult Index()
        {
            ViewData["Message"] = "欢迎使用 ASP.NET MVC!";

            return View();
        }

        public ActionResult About()
        {
            return View();
        }


        public ActionResult OrderTest()
        {
            return View();
        }
    }
}

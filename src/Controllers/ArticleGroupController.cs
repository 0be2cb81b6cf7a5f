/*
 * Edits the title and content of a single article. The GET action loads the article into ViewData
 * for the form. The POST action reloads the same record by ID, overwrites its fields and answers
 * "ok" or "error" as plain text.
 */
using System;
using System.Web;
using System.Web.Mvc;
using MIDENIA.App.BMC.UI.Infrastructure;
using MIDENIA.MetaData.Security.Model;
using MIDENIA.MetaData.DRP.Model;
using MIDENIA.Service.DRP.Services;
using MIDENIA.Service.DRP.Data;
using MIDENIA.Service.DRP.Services.Interfaces;
using MIDENIA.MetaData.Market.Model;

namespace MIDENIA.App.BMC.UI.Controllers
{
    public class ArticleGroupController : AuthorizedController
    {
        // GET: /ArticleGroup/

        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// 专栏修改页面
        /// </summary>
        /// <returns></returns>
        public ActionResult ArticleGroupEdit()
        {
            // Without an articleID parameter the page opens article 1.
            int ID = 1;
            if (!string.IsNullOrEmpty(Request["articleID"]))
            {
                ID = Convert.ToInt32(Request["articleID"]);
            }
            IArticleService service = new ArticleService();
            MIDENIA.MetaData.DRP.Model.Article article = service.Find(x => x.ID == ID);
            if (article != null)
            {
                ViewData["title"] = article.Title;
                ViewData["content"] = article.Content;
            }
            // Set even when no article was found, so the form still carries the ID it will post
            // back.
            ViewData["articleID"] = ID;
            return View();
        }
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult ArticleGroupEdit(FormCollection collection)
        {
            int articleID = Convert.ToInt32(Request["articleID"]);
            string Title = Request["title"];
            string content = Request["content"];
            User user = new User();
            // Falls back to an empty User when the session holds none, and ModifiedBy then takes
            // that object's UserCode.
            if (Session["User"] != null)
            {
                user = Session["User"] as User;
            }

            IArticleService service = new ArticleService();

            MIDENIA.MetaData.DRP.Model.Article article = service.Find(x => x.ID == articleID);
            // Author and Summary are cleared to empty strings on every save, whatever they held
            // before.
            article.Author = "";
            article.Content = content;
            article.ModifiedBy = user.UserCode;
            article.Summary = "";
            article.Title = Title;
            article.DateModified = DateTime.Now;
            // A result above zero from Modify counts as success.
            if (service.Modify(article) > 0)
            {
                return Content("ok");
            }
            else { return Content("error"); }
        }


    }
}

/*
 * Manages brand entries for a sales channel. Each entry is stored as an Article plus an
 * ArticleGroup and an ImageGroup, all tied to the channel's system group of type "B", which is
 * resolved from the appCode parameter. The add and edit actions build or update all three records
 * and hand them together to the article service. The edit page finds the image group by matching
 * its Title to the article's title. Deletion removes articles by ID, and UploadImage saves a
 * picture and returns the saved file name as plain text.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using MIDENIA.App.BMC.UI.Infrastructure;
using MIDENIA.Service.DRP.Services;
using MIDENIA.MetaData.DRP.Model;
using MIDENIA.Service.DRP.Services.Interfaces;
using MIDENIA.MetaData.Market.Model;
using MIDENIA.Service.DRP.Data;
using MIDENIA.MetaData.Security.Model;
using System.IO;

namespace MIDENIA.App.BMC.UI.Controllers
{
    public class BrandSettingController : AuthorizedController
    {
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// 品牌设置列表
        /// </summary>
        /// <returns></returns>
        public ActionResult BrandSettingList()
        {
            string channelCode = Request["appCode"];
            ISysGroupService sysgroupService = new SysGroupService();
            // The null-conditional yields null when no matching group exists, and the filter below
            // then compares SysGroupID against that null.
            int? sysGroupID = sysgroupService.Find(x => x.Type == "B" && x.ChannelCode == channelCode)?.ID;
            IArticleGroupService service = new ArticleGroupService();
            List<ArticleGroup> list = service.Filter(x => x.SysGroupID == sysGroupID);
            // The articleGroups key is only set for a non-null list, so the view may find it
            // absent.
            if (list != null)
            {
                base.ViewData["articleGroups"] = list;
            }
            return View();
        }

        /// <summary>
        /// 添加品牌设置页面
        /// </summary>
        /// <returns></returns>
        public ActionResult AddBrandSetting()
        {
            return View();
        }
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult AddBrandSetting(FormCollection collection)
        {
            string channelCode = Request["appCode"];
            string brandName = Request["brandName"];
            string imgUrl = Request["imgUrl"];
            string content = Request["content"];
            // Rewrites the relative prefix to the site root, e.g. "../../UploadFile/a.png" becomes
            // "/UploadFile/a.png".
            imgUrl = imgUrl.Replace("../../", "/");
            User currUser = new User();
            if (Session["User"] != null)
            {
                currUser = Session["User"] as User;
            }
            ISysGroupService sysgroupService = new SysGroupService();
            // The ID of the same type "B" group used by BrandSettingList is stored as SysGroupID
            // on both the article group and the image group.
            int sysGroupID = sysgroupService.Find(x => x.Type == "B" && x.ChannelCode == channelCode).ID;
            IArticleService service = new ArticleService();
            MIDENIA.MetaData.DRP.Model.Article article = new MIDENIA.MetaData.DRP.Model.Article();
            article.Author = "";
            article.Content = content;
            article.CreatedBy = currUser.UserCode;
            article.DateCreated = DateTime.Now;
            article.DateModified = DateTime.Now;
            article.DatePublished = DateTime.Now;
            article.ModifiedBy = currUser.UserCode;
            article.Summary = "";
            article.Title = brandName;
            // No article ID is assigned to the group here; article, group and image group go to
            // AddArticle together.
            ArticleGroup group = new ArticleGroup();
            group.Author = "";
            group.CreatedBy = currUser.UserCode;
            group.DateCreated = DateTime.Now;
            group.DateModified = DateTime.Now;
            group.DatePublished = DateTime.Now;
            group.ModifiedBy = currUser.UserCode;
            group.SortOrder = 0;
            group.SubTitle = "";
            group.SysGroupID = sysGroupID;
            group.Title = brandName;
            // The image group reuses the brand name as its Title, and BrandSettingEdit relies on
            // that equal title to find it again.
            ImageGroup imgGroup = new ImageGroup();
            imgGroup.Alt = "";
            imgGroup.CreatedBy = currUser.UserCode;
            imgGroup.DateCreated = DateTime.Now;
            imgGroup.DateModified = DateTime.Now;
            imgGroup.Hyperlink = "";
            imgGroup.ImageUrl = imgUrl;
            imgGroup.ModifiedBy = currUser.UserCode;
            imgGroup.SortOrder = 0;
            imgGroup.SysGroupID = sysGroupID;
            imgGroup.Title = brandName;
            // A result above zero counts as success.
            if (service.AddArticle(article, group, imgGroup) > 0)
            {
                return Content("ok");
            }
            else
            {
                return Content("error");
            }
        }

        /// <summary>
        /// 修改品牌设置页面
        /// </summary>
        /// <returns></returns>
        public ActionResult BrandSettingEdit()
        {
            // Convert.ToInt32 returns 0 for a missing parameter, so the lookup then searches for
            // ID 0.
            int articleID = Convert.ToInt32(Request["articleID"]);
            IArticleService articleService = new ArticleService();
            MIDENIA.MetaData.DRP.Model.Article article = articleService.Find(x => x.ID == articleID);

            IImageGroupService imageGroupService = new ImageGroupService();
            // The image group is matched by Title against the article's title, not by an ID. The
            // lookup is skipped when no article exists.
            ImageGroup imgGroup = article == null ? null : imageGroupService.Find(x => x.Title == article.Title);
            // These ViewData keys are filled only when the records are found, so the view may see
            // them empty.
            if (article != null)
            {
                ViewData["brandName"] = article.Title;
                ViewData["content"] = article.Content;
                ViewData["articleID"] = article.ID;
            }
            if (imgGroup != null)
            {
                ViewData["imgUrl"] = imgGroup.ImageUrl;
            }
            return View();
        }
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult BrandSettingEdit(FormCollection collection)
        {
            int articleID = Convert.ToInt32(Request["articleID"]);
            string brandName = Request["brandName"];
            string imgUrl = Request["imgUrl"];
            string content = Request["content"];
            // Same "../../" to "/" rewrite as in AddBrandSetting.
            imgUrl = imgUrl.Replace("../../", "/");
            User currUser = new User();
            if (Session["User"] != null)
            {
                currUser = Session["User"] as User;
            }
            IArticleService articleService = new ArticleService();
            var article = articleService.Find(x => x.ID == articleID);
            article.Content = content;
            article.DateModified = DateTime.Now;
            article.ModifiedBy = currUser.UserCode;

            IArticleGroupService articleGroupService = new ArticleGroupService();
            // The article group is located through its ArticleID rather than by title.
            var articleGroup = articleGroupService.Find(x => x.ArticleID == articleID);
            articleGroup.DateModified = DateTime.Now;
            articleGroup.ModifiedBy = currUser.UserCode;
            articleGroup.Title = brandName;

            IImageGroupService imageGroupService = new ImageGroupService();
            // The lookup uses the article's current title, so it must run before article.Title is
            // changed below; setting the title first would search by the new brand name and miss
            // the existing image group.
            var imageGroup = imageGroupService.Find(x => x.Title == article.Title);
            imageGroup.DateModified = DateTime.Now;
            imageGroup.ImageUrl = imgUrl;
            imageGroup.ModifiedBy = currUser.UserCode;
            imageGroup.Title = brandName;

            article.Title = brandName;

            // All three updated records are passed to ModifyArticle in one call, and a result
            // above zero means success.
            if (articleService.ModifyArticle(article, articleGroup, imageGroup) > 0)
            {
                return Content("ok");
            }
            else
            {
                return Content("error");
            }
        }
        /// <summary>
        /// 删除品牌设置
        /// </summary>
        [HttpPost]
        public ActionResult DeleteBrandSetting()
        {
            // Accepts a single articleID, a comma-separated IDs list, or both. For example,
            // articleID=5 with IDs="1,2" removes [1, 2, 5]. int.Parse throws on any non-numeric
            // entry.
            int articleID = 0;
            if (!string.IsNullOrEmpty(Request["articleID"]))
            {
                articleID = Convert.ToInt32(Request["articleID"]);
            }
            string ids = Request["IDs"];
            List<int> list = new List<int>();
            if (!string.IsNullOrEmpty(Request["IDs"]))
            {
                string[] idsArray = Request["IDs"].Split(',');
                for (int i = 0; i < idsArray.Length; i++)
                {
                    list.Add(int.Parse(idsArray[i]));
                }
            }
            IArticleService service = new ArticleService();
            if (articleID > 0)
            {
                list.Add(articleID);
            }
            // An empty list answers "error" without calling the service, because && stops before
            // RemoveArticle.
            if (list.Count > 0 && service.RemoveArticle(list) > 0)
            {
                return Content("ok");
            }
            else
            {
                return Content("error");
            }
        }
        /// <summary>
        /// 上传图片
        /// </summary>
        [HttpPost]
        public ActionResult UploadImage()
        {
            // Only the first uploaded file in the request is handled.
            HttpPostedFileBase file = Request.Files[0];
            string filename = file.FileName;
            int filesize = file.ContentLength;
            // The extension is lowercased so that ".PNG" or ".JPG" also pass the type check.
            string FileExtension = Path.GetExtension(filename).ToLower();
            string str = "";
            if (FileExtension != ".png" && FileExtension != ".gif" && FileExtension != ".jpg" && FileExtension != ".jpeg")
            {
                str = "图片类型只能为gif,png,jpg,jpeg";
                return Content(str);
            }
            // 512000 bytes is 500 × 1024, matching the 500KB limit in the message.
            if (filesize > 512000)
            {
                str = "图片大小不能超过500KB";
                return Content(str);
            }
            Random random = new Random();
            // The name is the timestamp in "yyyyMMddhhmmss" format (hh is the 12-hour clock), then
            // a six-digit number from 100000 to 999998 (Next excludes its upper bound), then the
            // lowercased extension.
            string saveFileName = DateTime.Now.ToString("yyyyMMddhhmmss") + random.Next(100000, 999999) + FileExtension;
            try
            {

                string subPath = Server.MapPath("~/UploadFile/BandSetting/");
                // The target folder is created on first use.
                if (!Directory.Exists(subPath))
                {
                    Directory.CreateDirectory(Server.MapPath("~/UploadFile/BandSetting/"));
                }
                file.SaveAs(Server.MapPath("~/UploadFile/BandSetting/") + saveFileName);

                // Only the file name is returned, without the ~/UploadFile/BandSetting/ folder.
                str = saveFileName;
                return Content(str);
            }
            catch (Exception ex)
            {
                // Failures return the exception message as ordinary content, so the caller can
                // tell success from failure only by the returned text.
                str = ex.Message;
                return Content(str);
            }
        }

    }
}

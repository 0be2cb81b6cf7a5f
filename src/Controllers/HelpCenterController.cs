/*
 * Serves the help-center admin pages: it manages the article groups under a channel's root group
 * and lists, pages, adds, edits and deletes help articles. Each action reads its inputs straight
 * from Request, creates its own service instances and replies with a view, a partial view or a
 * short status string such as "ok", "error" or "repeat". The group actions first look up the
 * channel's root group, with Type "L", ParentID 0 and ChannelCode taken from appCode, and then
 * work on that root's direct children. Each article is saved together with an ArticleGroup row
 * that links it to a group and holds its sort order.
 */
using System;
using System.Linq;
using System.Web;
using System.Collections.Generic;
using System.Web.Mvc;
using MIDENIA.Service.DRP.Services;
using MIDENIA.Service.DRP.Services.Interfaces;
using MIDENIA.MetaData.DRP.Model;
using MIDENIA.MetaData.DRP.Report;
using MIDENIA.Framework.Web.Mvc;
using MIDENIA.Service.DRP.Data;
using MIDENIA.App.BMC.UI.Infrastructure;
using MIDENIA.MetaData.Security.Model;
using V5ESB.Utilities;

namespace MIDENIA.App.BMC.UI.Controllers
{
    /// <summary>
    /// The current user comes from GetCurrentUser on the AuthorizedController base; the add and
    /// edit actions stamp that user's UserCode on the rows they write.
    /// </summary>
    public class HelpCenterController : AuthorizedController
    {
        /// <summary>
        /// 帮助中心
        /// </summary>
        public ActionResult Index()
        {
            return View();
        }
        public ActionResult HelpCenterGroupEdit()
        {
            // The channel's root group is found first because the editable groups are its direct
            // children.
            string channelCode = Request["appCode"];
            ISysGroupService sysGroupService = new SysGroupService();
            var sysGroup = sysGroupService.Find(x=>x.Type == "L" && x.ParentID == 0 && x.ChannelCode == channelCode);
            if(sysGroup != null)
            {
                // Children are sorted by SortOrder from highest to lowest, so a higher SortOrder
                // appears first.
                List<SysGroup> sysGroups = sysGroupService.Filter(x=>x.Type == "L" && x.ParentID == sysGroup.ID).OrderByDescending(x=>x.SortOrder).ToList();
                ViewData["sysGroups"] = sysGroups;
            }
            else
            {
                // With no root group, sysGroups is never set, so the view has to handle a missing
                // ViewData entry.
                Logger.Debug("---内容管理没有基础数据---/HelpCenter/HelpCenterGroupEdit");
            }
            return View();
        }
        [HttpPost]
        public ActionResult HelpCenterGroupEdit(FormCollection collection)
        {
            string channelCode = Request["appCode"];
            string delDatas = Request["delSendDatas"];
            string checkRepeatDatas = Request["checkRepeatDatas"];
            // delSendDatas is expected to be a JSON array of group IDs, for example "[3,8]". It is
            // parsed before any of the early returns below.
            List<int> delList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>(delDatas);
            if(Request["eidtorAddSendDatas"] == "no data")
            {
                // "no data" is the client's marker for an empty list; this case returns "no datas"
                // without saving anything.
                return Content("no datas");
            }
            //验证重复
            if(checkRepeatDatas != "no data")
            {
                // Compares every pair of the pipe-separated names. For "FAQ|Guide|FAQ", entries 0
                // and 2 match, so the reply is "repeat" and nothing is saved.
                string[] checkList = checkRepeatDatas.Split('|');
                for(int i =0 ;i<checkList.Count();i++)
                {
                   for(int j = i+1;j<checkList.Count();j++)
                   {
                       if(checkList[i] == checkList[j])
                       {
                          return Content("repeat");
                       }
                   }
                }
            }
            // Each entry has the form name_value, so it needs at least one underscore. An entry
            // whose part after the first underscore is "-1" goes to addIndexHelpStr; any other
            // entry goes to addSortOrderStr. For example, "Guide_-1|FAQ_3" gives addIndexHelpStr
            // "Guide_-1" and addSortOrderStr "FAQ_3".
            string[] saveDatas = Request["eidtorAddSendDatas"].Split('|');
            string addIndexHelpStr = string.Empty;
            string addSortOrderStr = string.Empty;
            foreach (string str in saveDatas)
            {
                if(str.Split('_')[1] != "-1")
                {
                    addSortOrderStr += str + ",";
                }
                else
                {
                    addIndexHelpStr += str + ",";
                }
            }
            // Drops the trailing comma that the loop leaves behind.
            if(addSortOrderStr.Length > 1)
            {
                addSortOrderStr = addSortOrderStr.Substring(0,addSortOrderStr.Length - 1);
            }
            if(addIndexHelpStr.Length>1)
            {
	       addIndexHelpStr = addIndexHelpStr.Substring(0,addIndexHelpStr.Length - 1);
            }
            string modifiedBy = GetCurrentUser().UserCode;
            ISysGroupService sysGroupService = new SysGroupService();
            var sysGroup = sysGroupService.Find(x => x.Type == "L" && x.ParentID == 0 && x.ChannelCode == channelCode);
            // The delete IDs and both comma-joined lists are passed to GroupEdit together with the
            // root group ID. A count above zero is reported as "ok".
            int msg = sysGroupService.GroupEdit(delList,addSortOrderStr, addIndexHelpStr, sysGroup.ID, modifiedBy);
            if(msg > 0)
            {
                return Content("ok");
            }
            else
            {
                return Content("error");
            }
        }
        /// <summary>
        /// 帮助中心列表
        /// </summary>
        public ActionResult HelpCenterList()
        {
            string channelCode = Request["appCode"];
            ViewData["channelCode"] = channelCode;
            ISysGroupService sysGroupService = new SysGroupService();
            // When no root exists, the sysGroup != null term inside the predicate makes the filter
            // match nothing, so sysGroups ends up empty.
            var sysGroup = sysGroupService.Find(x => x.ParentID == 0 && x.Type == "L" && x.ChannelCode == channelCode);
            List<SysGroup> sysGroups = sysGroupService.Filter(x => sysGroup != null && x.ParentID == sysGroup.ID).ToList();
            ViewData["sysGroups"] = sysGroups;
            IArticleGroupService articleGroupService = new ArticleGroupService();
            string returnStrs = "";
            foreach (var item in sysGroups)
            {
                // Builds "id,count" pairs joined by '|'. For example, group 5 with three articles
                // and group 7 with none gives "5,3|7,0" once the trailing '|' is removed.
                returnStrs += item.ID + "," + articleGroupService.Filter(x => x.SysGroupID == item.ID).Count.ToString() + "|";
            }
            if(returnStrs.Length > 0)
            {
                returnStrs = returnStrs.Substring(0,returnStrs.Length-1);
            }
            ViewData["returnStrs"] = returnStrs;
            var sysGroupIDs = sysGroups.Select(x => x.ID);
            // AllCount is the total number of ArticleGroup rows across all the listed child
            // groups.
            ViewData["AllCount"] = articleGroupService.Filter(x => sysGroupIDs.Contains(x.SysGroupID)).Count();
            // Repeats the root lookup so the group-edit list can be shown on the same page, sorted
            // by SortOrder with the highest first.
            var sysGroupIndex = sysGroupService.Find(x => x.Type == "L" && x.ParentID == 0 && x.ChannelCode == channelCode);
            if(sysGroupIndex != null)
            {
                List<SysGroup> sysGroupEdits = sysGroupService.Filter(x => x.Type == "L" && x.ParentID == sysGroupIndex.ID).OrderByDescending(x=>x.SortOrder).ToList();
                ViewData["sysGroupEdits"] = sysGroupEdits;
            }
            else
            {
                Logger.Debug("---内容管理没有基础数据---/HelpCenter/HelpCenterGroupEdit");
            }
            return View();
        }
        /// <summary>
        /// 方法：删除文章
        /// </summary>
        [HttpPost]
        public ActionResult DeleteHelperCenter()
        {
            string IDs = Request["IDs"];
            if(string.IsNullOrEmpty(IDs))
            {
                return Content("error");
            }
            string condiction = Request["condiction"];
            List<int> articleIDs = new List<int>();
            // With "single", IDs is one integer such as "12"; otherwise it is parsed as a JSON
            // array such as "[4,9]".
            if(condiction == "single")
            {
                articleIDs.Add(Convert.ToInt32(IDs));
            }
            else
            {
                articleIDs = AppHelper.JsonDeserialize<List<int>>(IDs);
            }
            IArticleService articleService = new ArticleService();
            int msg = 0;
            // An empty array leaves msg at 0, so the reply is "error" without calling the service.
            if(articleIDs.Count()>0)
            {
                msg = articleService.RemoveArticleForHelperCenter(articleIDs);
            }
            if (msg > 0)
            {
                return Content("ok");
            }
            else
            {
                return Content("error");
            }
        }
        /// <summary>
        /// 帮助中心动态加载文章列表
        /// </summary>
        public ActionResult GetHelperCenterView(int CurrentPageIndex)
        {
            // Where and Groups are passed to GetArticleGroupList as they are; the service fills
            // totalRecord through the out parameter.
            const int pageSize = 15;
            int totalRecord;
            string Where = Request["Where"];
            string Groups = Request["Groups"];
            string channelCode = Request["appCode"];
            IArticleGroupService articleGroupService = new ArticleGroupService();
            var pagelist = new PagedList<HelpDoc>();
            pagelist.CurrentPageIndex = CurrentPageIndex;
            pagelist.DataSource = articleGroupService.GetArticleGroupList(Where, Groups, pageSize, CurrentPageIndex, out totalRecord);
            pagelist.TotalRecords = totalRecord;
            // PagesNumber is set to the number of rows returned for the current page, not to a
            // page count.
            pagelist.PagesNumber = pagelist.DataSource.Count();
            return PartialView("HelperCenterView", pagelist);
        }
        /// <summary>
        /// 添加帮助文章
        /// </summary>
        public ActionResult AddHelpCenter()
        {
            string channelCode = Request["appCode"];
            ISysGroupService sysGroupService = new SysGroupService();
            // ParentID != 0 offers every non-root group of the channel as a target, not only the
            // root's direct children.
            var sysGroupAdds = sysGroupService.Filter(x => x.Type == "L" && x.ParentID != 0 && x.ChannelCode == channelCode);
            ViewData["sysGroups"] = sysGroupAdds;
            return View();
        }
        /// <summary>
        /// 添加帮助文章
        /// </summary>
        [ValidateInput(false)]
        [HttpPost]
        public ActionResult AddHelpCenter(FormCollection collection)
        {
            string title = Request["title"] != null ? Request["title"] : "";
            string content = Request["content"] != null ? Request["content"] : "";
            int sortOrder = 0;
            // A missing sortOrder defaults to 0. A value that is not numeric makes Convert.ToInt32
            // throw.
            if(!string.IsNullOrEmpty(Request["sortOrder"]))
            {
                sortOrder = Convert.ToInt32(Request["sortOrder"]);
            }
            int sysGroupID = 0;
            if(!string.IsNullOrEmpty(Request["sysGroupID"]))
            {
                sysGroupID = Convert.ToInt32(Request["sysGroupID"]);
            }
            else
            {
	         // A group is required, because the ArticleGroup row below has to point at one.
	         return Content("error");
            }
            User user = GetCurrentUser();
            IArticleService articleService = new ArticleService();
            Article article = new Article();
            {
                article.Author = "";
                article.Content = content;
                article.CreatedBy = user.UserCode;
                article.DateCreated = DateTime.Now;
                article.DateModified = DateTime.Now;
                article.DatePublished = DateTime.Now;
                article.ModifiedBy = user.UserCode;
                article.ModifiedBy = GetCurrentUser().UserCode;
                article.Summary = "";
                article.Title = title;
            };
            // The link row copies the title and holds the sort order and group; AddArticle
            // receives it together with the article.
            ArticleGroup articlegroup = new ArticleGroup();
            {
                     articlegroup.CreatedBy = user.UserCode;
                     articlegroup.DateCreated = DateTime.Now;
                     articlegroup.DateModified = DateTime.Now;
                     articlegroup.DatePublished = DateTime.Now;
                     articlegroup.ModifiedBy = user.UserCode;
                     articlegroup.SortOrder = sortOrder;
                     articlegroup.SubTitle = "";
                     articlegroup.SysGroupID = sysGroupID;
                     articlegroup.Title = title;
                     articlegroup.Author = "";
            };
            int msg = articleService.AddArticle(article, articlegroup);
            if(msg > 0)
            {
                return Content("ok");
            }
            else
            {
                return Content("error");
            }
        }
        /// <summary>
        /// 编辑帮助中心
        /// </summary>
         public ActionResult EditHelpCenter()
        {
            int articleID = 0;
            // Both the article and its ArticleGroup row are looked up by this ID. The view
            // receives the article and the row's SortOrder.
            if (string.IsNullOrEmpty(Request["articleID"]))
            {
                return Content("error");
            }
            else
            {
                articleID = Convert.ToInt32(Request["articleID"]);
            }
            IArticleService articleService = new ArticleService();

            IArticleGroupService articleGroupService = new ArticleGroupService();
            Article article = articleService.Find(x => x.ID == articleID);
            ArticleGroup articleGroup = articleGroupService.Find(x => x.ArticleID == articleID);
            ViewData["article"] = article;
            ViewData["sortOrder"] = articleGroup.SortOrder;
            return View();
        }
        /// <summary>
        /// 编辑帮助中心
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult EditHelpCenter(FormCollection collection)
        {
            if (string.IsNullOrEmpty(Request["articleID"]))
            {
                return Content("error");
            }
            int articleID = Convert.ToInt32(Request["articleID"]);

            string title = Request["title"] != null ? Request["title"] : "";
            string content = Request["content"] != null ? Request["content"] : "";
            int sortOrder = 0;
            // If sortOrder is missing, the stored SortOrder is overwritten with 0, not kept.
            if (!string.IsNullOrEmpty(Request["sortOrder"]))
            {
                sortOrder = Convert.ToInt32(Request["sortOrder"]);
            }
            User user = GetCurrentUser();
            IArticleService articleService = new ArticleService();
            // Only the title, content and modification stamps change. The article's group link,
            // that is SysGroupID and the ArticleGroup title, is left as it was.
            Article article = articleService.Find(x => x.ID == articleID);
            article.DateModified = DateTime.Now;
            article.ModifiedBy = user.UserCode;
            article.Title = title;
            article.Content = content;
            IArticleGroupService articleGroupService = new ArticleGroupService();   
            ArticleGroup articleGroup = articleGroupService.Find(x => x.ArticleID == articleID);
            articleGroup.DateModified = DateTime.Now;
            articleGroup.SortOrder = sortOrder;
            articleGroup.ModifiedBy = user.UserCode;
            // ModifyArticle saves both objects; a result above zero is reported as "ok".
            int msg = articleService.ModifyArticle(article, articleGroup);
            if (msg > 0)
            {
                return Content("ok");
            }
            else
            {
                return Content("error");
            }
        }

    }
}

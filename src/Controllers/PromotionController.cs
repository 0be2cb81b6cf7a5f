/*
 * Serves the promotion admin pages: a list page with status and sale-type counts, a read-only and
 * an edit view of one promotion, and two checks that answer with short plain-text results. Each
 * action creates its own service objects on every request and reads its input from Request, except
 * GetPromotionDetail, which binds promotionID from its parameter. The detail actions share one
 * path: find the promotion by ID, then load its item reports, the shop matched by ChannelCode and
 * the grade matched by GradeID. These results reach the view through ViewData or a
 * PromotionPageList model. Status codes "N" and "C", compared with the start and end dates against
 * the current time, decide both the list counts and whether editing is allowed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using MIDENIA.MetaData.Customer.Model;
using MIDENIA.MetaData.Customer.View;
using MIDENIA.MetaData.Market.Model;
using MIDENIA.MetaData.Product.Model;
using MIDENIA.Service.Customer.Services;
using MIDENIA.Service.Customer.Services.Interfaces;
using MIDENIA.Service.Market.Services;
using MIDENIA.Service.Product.Services;
using MIDENIA.Service.Product.Services.Interfaces;
using MIDENIA.App.BMC.UI.Infrastructure;

namespace MIDENIA.App.BMC.UI.Controllers
{
    public partial class PromotionController : MIDENIA.App.BMC.UI.Infrastructure.AuthorizedController
    {
        /// <summary>
        /// Loads every promotion of the requested type once, then counts subsets in memory, so each
        /// count below reflects the same snapshot.
        /// </summary>
        public System.Web.Mvc.ActionResult PromotionList()
        {
            var OpenedCode = base.Request["appCode"];
            var MenuCode = base.Request["MenuCode"];
            var type = base.Request["type"];
            base.ViewData["menuCode"] = MenuCode;
            base.ViewData["openedCode"] = OpenedCode;
            base.ViewData["type"] = type;
            var promotionService = new PromotionService();
            var Report = new List<PromotionReport>();
            // A missing "type" parameter gives null, so only promotions whose Type is null match.
            Report = promotionService.FilterByView(x=>x.Type==type).ToList();
            base.ViewData["promotionCount"] = Report.ToList().Count;

            // Running means status "N" with the current time strictly between start and end; a
            // promotion starting or ending exactly now is not counted here.
            var promotioning = Report.Where(p => p.Status == "N" && p.DateEnd > DateTime.Now&&p.DateStart<DateTime.Now);
            base.ViewData["promotioningCount"] = promotioning.ToList().Count();

            // Past is judged by end date alone, whatever the status, so a closed promotion that
            // has ended is counted here as well.
            var promotionpast = Report.Where(p => DateTime.Now > p.DateEnd);
            base.ViewData["PromotionDatePast"] = promotionpast.ToList().Count();

            // Closed promotions are counted only while their end date is still ahead; once ended
            // they fall into the past count instead.
            var promotionclosed = Report.Where(p => p.Status == "C"&&p.DateEnd > DateTime.Now);
            base.ViewData["promotionClosedCount"] = promotionclosed.ToList().Count();

            // Not-started counts by start date only, so a "C" promotion with a future start is
            // counted both here and as closed.
            var promotionnostart = Report.Where(p => p.DateStart > DateTime.Now);
            base.ViewData["promotionNotStart"] = promotionnostart.ToList().Count();

            // SaleType 0 is counted in both totals, so a promotion with SaleType 0 adds one to
            // Straight and one to Subunderwriting.
            base.ViewData["Straight"] = Report.Where(p => p.SaleType == 1 ||p.SaleType==0).Count();
            base.ViewData["Subunderwriting"] = Report.Where(p => p.SaleType == 7 || p.SaleType == 0).Count();
            return base.View();
        }

        /// <summary>
        /// Answers "ok" when the promotion's items can be used, or a text telling the caller a
        /// product was deleted.
        /// </summary>
        [System.Web.Mvc.HttpPostAttribute]
        public ActionResult CheckProductIsDelete()
        {
            if (string.IsNullOrEmpty(base.Request["PromotionID"]))
            {
                return base.Content("error");
            }
            // Convert.ToInt32 throws on a non-numeric value; only an empty or missing parameter is
            // caught above.
            int promotionID = System.Convert.ToInt32(base.Request["PromotionID"]);
            var proService = new PromotionService();
            var promotion = proService.Find(p => p.ID == promotionID);
            // Scope "A" skips the item check. A promotion that is not found falls through to the
            // item query instead of failing.
            if (promotion != null && promotion.ItemScope=="A")
            {
                return base.Content("ok");
            }
            var promotionItemService = new PromotionItemReportService();
            // An item report with a null Name is treated as pointing at a removed product; one
            // such row is enough to block.
            var itemsReport = promotionItemService.Filter(p => p.PromotionID == promotionID&&p.Name==null);
            if (itemsReport.Count() > 0)
            {
                return base.Content("prouct is Delete");
            }
            return base.Content("ok");
        }
        /// <summary>
        /// Full-page view of one promotion; returns "error" text for a missing ID or an unknown
        /// promotion.
        /// </summary>
        public System.Web.Mvc.ActionResult PromotionDetail()
        {
            if (string.IsNullOrEmpty(base.Request["PromotionID"]))
            {
                return base.Content("error");
            }
            int promotionID = System.Convert.ToInt32(base.Request["PromotionID"]);
            IPromotionService promotionService = new PromotionService();
            IPromotionItemReportService itemReportService = new PromotionItemReportService();
            // The item query runs before the promotion is confirmed to exist; when no items match,
            // ViewData holds no "promotionItemReports" entry at all.
            var itemReports = itemReportService.Filter(p => p.PromotionID == promotionID);
            if (itemReports.Count() > 0)
            {
                base.ViewData["promotionItemReports"] = itemReports.ToList();
            }
            var promotion = promotionService.Find(p => p.ID == promotionID);
            if (promotion == null)
            {
                return base.Content("error");
            }
            base.ViewData["promotion"] = promotion;
            IShopService shopService = new ShopService();
            // Shop and grade are loaded only when the promotion refers to one, so the view must
            // allow these entries to be absent.
            if (promotion.ChannelCode != null)
            {
                var opened = shopService.GetShopByFind(s => s.Code == promotion.ChannelCode);
                base.ViewData["opened"] = opened;
            }
            IGradeService gradeService = new GradeService();
            if (promotion.GradeID > 0)
            {
                var grade = gradeService.Find(g => g.ID == promotion.GradeID);
                base.ViewData["grade"] = grade;
            }
            return base.View();
        }

        /// <summary>
        /// Partial-view version of the detail page that always renders PromotionDetailView, using
        /// an empty model for ID 0 or an unknown promotion.
        /// </summary>
        public System.Web.Mvc.ActionResult GetPromotionDetail(int promotionID)
        {
            var data = new PromotionPageList(); 
            if (promotionID == 0) return PartialView("PromotionDetailView", data);
            IPromotionService promotionService = new PromotionService();
            IPromotionItemReportService itemReportService = new PromotionItemReportService();
            var itemReports = itemReportService.Filter(p => p.PromotionID == promotionID).ToList();
            var promotion = promotionService.Find(p => p.ID == promotionID);
            if (promotion == null) return PartialView("PromotionDetailView", data);
            IShopService shopService = new ShopService();
            // The empty Opened and Grade act as defaults; the model holds whatever the lookups
            // return when a code or grade ID is set.
            Opened opened = new Opened();
            if (promotion.ChannelCode != null)
            {
                opened = shopService.GetShopByFind(s => s.Code == promotion.ChannelCode);
            }
            IGradeService gradeService = new GradeService();
            Grade grade = new Grade();
            if (promotion.GradeID > 0)
            {
                grade = gradeService.Find(g => g.ID == promotion.GradeID);
            }
            data.Grade = grade;
            data.Opened = opened;
            data.Promotion = promotion;
            data.PromotionItemList = itemReports;
            return PartialView("PromotionDetailView", data);
        }

        /// <summary>
        /// Edit page data: the promotion plus its shop, every product category, its grade, its
        /// items and its linked message.
        /// </summary>
        public System.Web.Mvc.ActionResult PromotionEdit()
        {
            if (string.IsNullOrEmpty(base.Request["PromotionID"]))
            {
                return base.Content("error");
            }
            int promotionID = System.Convert.ToInt32(base.Request["PromotionID"]);
            IPromotionService promotionService = new PromotionService();
            var promotion = promotionService.Find(p => p.ID == promotionID);
            if (promotion == null)
            {
                return base.Content("error");
            }
            // "type" is passed through only when given, letting the view return to the list of the
            // same type.
            var type = base.Request["type"];
            if (!string.IsNullOrEmpty(type))
            {
                base.ViewData["type"] = type;
            }
            base.ViewData["promotion"] = promotion;
            base.ViewData["promotionID"] = promotion.ID;
            IShopService shopService = new ShopService();
            if (promotion.ChannelCode != null)
            {
                var opened = shopService.GetShopByFind(s => s.Code == promotion.ChannelCode);
                base.ViewData["opened"] = opened;
            }

            // Categories are loaded for every edit regardless of the promotion.
            IProductCategoryService categoryService = new ProductCategoryService();
            var productCategorys = categoryService.GetAll();
            base.ViewData["productCategorys"] = productCategorys.ToList();
   
            IGradeService gradeService = new GradeService();
            if (promotion.GradeID > 0)
            {
                var grade = gradeService.Find(g => g.ID == promotion.GradeID);
                base.ViewData["grade"] = grade;
            }
            // Unlike the detail page, the item list is stored even when empty, as long as Filter
            // returns a non-null result.
            IPromotionItemReportService itemService = new PromotionItemReportService();
            var items = itemService.Filter(p => p.PromotionID == promotionID);
            if (items != null)
            {
                base.ViewData["promotionItemReports"] = items.ToList();
            }
            IShopService shopService1 = new ShopService();
            if (promotion.ChannelCode != null)
            {
                var opened = shopService1.GetShopByFind(s => s.Code == promotion.ChannelCode);
                base.ViewData["opened"] = opened;
            }
            // The message is looked up only for a positive MessageID.
            IMessageService messageService = new MessageService();
            if (promotion.MessageID > 0)
            {
                var message = messageService.Find(m => m.ID == promotion.MessageID);
                base.ViewData["message"] = message;
            }
            return base.View();
        }

        /// <summary>
        /// Returns "ok" when the promotion may be edited, otherwise a message giving the reason, or
        /// "error" for a bad ID.
        /// </summary>
        public ActionResult CheckCanEdit()
        {
            string result = "";
            if (string.IsNullOrEmpty(base.Request["PromotionID"]))
            {
                return base.Content("error");
            }
            int promotionID = System.Convert.ToInt32(base.Request["PromotionID"]);
            IPromotionService promotionService = new PromotionService();
            var promotion = promotionService.Find(p => p.ID == promotionID);
            if (promotion == null)
            {
                return base.Content("error");
            }
            // Only status "N" can be editable; every other status gets the voided message.
            if (promotion.Status == "N")
            {
                // Editing is allowed only before the start. For example, a start one hour from now
                // returns "ok".
                if (promotion.DateStart > DateTime.Now)
                {
                    return base.Content("ok");
                }
                else
                {
                    // If the current time equals DateStart or DateEnd exactly, neither branch
                    // matches and result stays empty.
                    if (promotion.DateEnd < DateTime.Now)
                    {
                        result = "活动已过期，不可编辑";
                    }
                    else if (DateTime.Now > promotion.DateStart && DateTime.Now < promotion.DateEnd)
                    {
                        result = "活动正在进行中，不可编辑";
                    }
                }
            }
            else
            {
                result = "活动已作废，不可编辑";
            }
            // The empty string from that boundary case reaches the caller as empty content, which
            // is not "ok".
            return base.Content(result);
        }
    }
}

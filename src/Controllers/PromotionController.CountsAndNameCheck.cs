/*
 * Two promotion endpoints. The first returns JSON counts of promotions bucketed by status and
 * dates relative to the current time, limited to a sale-type set chosen by the "condiction"
 * request value. The second reports whether a promotion name is already taken, answering with the
 * plain text "repeat" or "ok". Each action creates its own PromotionService, and they share no
 * state.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MIDENIA.MetaData.Customer.Model;
using MIDENIA.Service.Customer.Services;
using MIDENIA.Service.Customer.Services.Interfaces; 
using MIDENIA.Service.Product.Services;
using MIDENIA.Service.Market.Services;
using MIDENIA.Service.Product.Services.Interfaces;
using MIDENIA.App.BMC.UI.Infrastructure;
using MIDENIA.MetaData.Product.Model;
using MIDENIA.MetaData.Market.Model;
using System.Linq.Expressions;

namespace MIDENIA.App.BMC.UI.Controllers
{
    /// <summary>
    /// 优惠控制器
    /// </summary>
    public partial class PromotionController : AuthorizedController
    {
        /// <summary>
        /// 获取变化数量
        /// </summary>
        /// <returns></returns>
        public ActionResult GetChangingCount()
        {
            var runningPromotionService = new PromotionService();
            // The predicate keeps every row of the view, so each count below filters this same
            // full result.
            var list = runningPromotionService.FilterByView(p => true);
            int count = 0;//总个数;
            int raise = 0;//活动中
            int fall = 0;//已过期
            int fallSale = 0;//未开始
            int raiseSale = 0;//进行中的个数
            var condiction = Request["condiction"];
            var openedCode = Request["openedCode"];
            // When "condiction" is missing or is not q1, q2 or q3, every count stays zero and the
            // JSON still returns all five fields.
            if (condiction != null)
            {
                switch (condiction)
                {
                    case "q1":
                        {
                            count = list.Count();
                            // Active needs status "N" and the current time strictly between start
                            // and end. For example, a promotion with status "N" that started
                            // yesterday and ends tomorrow counts here, while the same promotion
                            // with status "C" counts only in raiseSale.
                            raise = list.Where(p => p.Status == "N" && p.DateEnd > DateTime.Now && p.DateStart < DateTime.Now).Select(p => p.ID).Count();
                            // Expired and not-started are judged by dates alone, whatever the
                            // status, so one promotion can fall into several buckets.
                            fall = list.Where(p => DateTime.Now > p.DateEnd).Select(p => p.ID).Count();

                            // Status "C" rows that have not yet ended count here, whether or not
                            // they have started.
                            raiseSale = list.Where(p => p.Status == "C" && p.DateEnd > DateTime.Now).Select(p => p.ID).Count();
                            fallSale = list.Where(p => p.DateStart > DateTime.Now).Select(p => p.ID).Count();
                        }
                        break;
                    case "q2":
                        {
                            // q2 limits every bucket to sale types 1 and 0. Because q3 uses 7 and
                            // 0, type 0 promotions appear under both conditions.
                            count = list.Where(p => p.SaleType == 1 || p.SaleType == 0).Select(p => p.ID).Count();
                            raise = list.Where(p => p.Status == "N" && p.DateEnd > DateTime.Now && p.DateStart < DateTime.Now && (p.SaleType == 1 || p.SaleType == 0)).Select(p => p.ID).Count();
                            fall = list.Where(p => DateTime.Now > p.DateEnd && (p.SaleType == 1 || p.SaleType == 0)).Select(p => p.ID).Count();

                            raiseSale = list.Where(p => p.Status == "C" && p.DateEnd > DateTime.Now && (p.SaleType == 1 || p.SaleType == 0)).Select(p => p.ID).Count();
                            fallSale = list.Where(p => p.DateStart > DateTime.Now && (p.SaleType == 1 || p.SaleType == 0)).Select(p => p.ID).Count();
                        }
                        break;
                    case "q3":
                        {
                            count = list.Where(p => p.SaleType == 7 || p.SaleType == 0).Select(p => p.ID).Count();
                            raise = list.Where(p => p.Status == "N" && p.DateEnd > DateTime.Now && p.DateStart < DateTime.Now && (p.SaleType == 7 || p.SaleType == 0)).Select(p => p.ID).Count();
                            fall = list.Where(p => DateTime.Now > p.DateEnd && (p.SaleType == 7 || p.SaleType == 0)).Select(p => p.ID).Count();

                            raiseSale = list.Where(p => p.Status == "C" && p.DateEnd > DateTime.Now && (p.SaleType == 7 || p.SaleType == 0)).Select(p => p.ID).Count();
                            fallSale = list.Where(p => p.DateStart > DateTime.Now && (p.SaleType == 7 || p.SaleType == 0)).Select(p => p.ID).Count();
                        }
                        break;
                }
            }
            var result = new
            {
                count = count,
                raise = raise,
                fall = fall,
                raiseSale = raiseSale,
                fallSale = fallSale
            };
            // AllowGet is needed so a GET request can receive this JSON.
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// 查询促销名称是否重复
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult checkPromotionNameRepeat()
        {
            string promotionName = Request["promotionName"].Trim();
            IPromotionService RunningPromotionService = new PromotionService();
            // The trimmed input is compared by plain equality, so a stored name with extra spaces
            // or different letter case is not treated as a repeat here.
            Promotion Repeat = RunningPromotionService.Find(p => p.Name == promotionName);
            if (Repeat != null)
            {
                // Callers compare against the exact strings "repeat" and "ok".
                return Content("repeat");
            }
            return Content("ok");
        }
    }
}

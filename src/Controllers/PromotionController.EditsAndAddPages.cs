/*
 * Controller actions that rebuild a promotion's per-product price rows from posted lists, update a
 * promotion's base record for per-product or whole-order scope, edit or delete a message template,
 * and fill view data for the coupon and promotion pages. The four item actions share one flow:
 * parse a form field of "productID_value" pairs into a map, read each product's sales price to
 * compute its promotional price, delete all existing items of the promotion and commit, then
 * insert the new set. The two base-record actions turn form labels into stored codes ("C" for
 * discount, "D" for reduction, an empty channel for all shops, grade 0 for all grades) and save
 * through the promotion service. Every action answers with plain text such as "ok" or "error",
 * except the three page actions, which return views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using MIDENIA.App.BMC.UI.Infrastructure;
using MIDENIA.Service.Customer.Services;
using MIDENIA.MetaData.Util;
using MIDENIA.MetaData.Customer.Model;
using System.Web.Mvc;
using MIDENIA.Service.Customer.Services.Interfaces;
using MIDENIA.Service.Product.Services;
using MIDENIA.MetaData.Market.Model;
using MIDENIA.Service.Market.Services;
using MIDENIA.Service.Customer.Repositories;
using MIDENIA.MetaData.Order.Model;
using MIDENIA.MetaData.Security.Model;
using MIDENIA.Service.Security.Services;
using MIDENIA.Service.Security.Services.Interfaces;

namespace MIDENIA.App.BMC.UI.Controllers
{
    public partial class PromotionController : AuthorizedController
    {
        /// <summary>
        /// 修改促销活动后，重新保存促销明细,该类用于-单品无优惠券
        /// </summary>
        public ActionResult PromotionEdit_ReductionNoQuery(int promotionID)
        {
            // The field is expected as comma-separated "productID_reduction" pairs, for example
            // "12_5.5,30_10" gives product 12 a reduction of 5.5 and product 30 a reduction of 10.
            string sendReductDatasMain = Request["sendReductDatasMain"];
            // An empty or missing field returns "error" before anything is deleted, so the
            // promotion's current items stay as they are.
            if (string.IsNullOrEmpty(sendReductDatasMain))
            {
                return Content("error");
            }
            // Dictionary.Add throws ArgumentException on a repeated product id, and a pair without
            // '_' throws IndexOutOfRangeException on index 1. Non-numeric parts throw
            // FormatException, and Convert.ToDecimal parses with the current culture.
            Dictionary<int, decimal> dic = new Dictionary<int, decimal>();
            string[] datasStrs = sendReductDatasMain.Split(',');
            foreach (string datasStr in datasStrs)
            {
                string[] datasStrDetail = datasStr.Split('_');
                dic.Add(Convert.ToInt32(datasStrDetail[0]), Convert.ToDecimal(datasStrDetail[1]));
            }
            List<PromotionItem> newItems = new List<PromotionItem>();
            IPromotionItemService promotionItemService = new PromotionItemService();
            foreach (var detail in dic)
            {
                int productID = detail.Key;//商品id;
                decimal reduction = detail.Value;//抵价扣款
                IProductService productService = new ProductService();
                // Products are looked up one at a time, and all of these lookups finish before any
                // old item is removed.
                MIDENIA.MetaData.Product.Model.Product product = productService.Find(p => p.ID == productID);
                // An unknown product id aborts with "error" while the old items are still in
                // place.
                if (product == null)
                {
                    return Content("error");
                }
                PromotionItem entity = new PromotionItem();
                entity.CreatedBy = String.Empty;
                // Worked example: SalesPrice 100 and reduction 15 give CurrentPrice 85,
                // OriginalPrice 100, Reduction 15 and Discount 0.
                entity.CurrentPrice = product.SalesPrice - reduction;
                entity.DateCreated = DateTime.Now;
                entity.DateModified = DateTime.Now;
                entity.Discount = 0;
                entity.ModifiedBy = String.Empty;
                entity.OriginalPrice = product.SalesPrice;
                entity.ProductID = productID;
                entity.PromotionID = promotionID;
                entity.Reduction = reduction;
                newItems.Add(entity);
            }
            // The old items are removed and committed on their own, before the insert below. If
            // that insert then reports nothing added, the promotion is left with no items and the
            // caller gets "error".
            PromotionItemRepository promotionItemRepository = new PromotionItemRepository();
            var oldItems = promotionItemRepository.Filter(p => p.PromotionID == promotionID);
            foreach (var promotionItem in oldItems)
            {
                promotionItemRepository.Remove(promotionItem);
            }
            promotionItemRepository.SaveChanges();
            if (newItems.Count > 0)
            {
                // "ok" is returned only when the service reports a positive count for the inserted
                // items.
                if (promotionItemService.AddPromotionItems(newItems) > 0)
                {
                    return Content("ok");
                }
            }
            return Content("error");
        }
        /// <summary>
        /// 修改折扣促销活动后，重新保存促销明细,该类用于-单品，折扣，无优惠券
        /// </summary>
        public ActionResult PromotionEdit_DiscountNoQuery(int promotionID)
        {
            // Same format as the reduction actions, but each value after '_' is a discount, for
            // example "12_8.5".
            string sendDiscountDatasMain = Request["sendDiscountDatasMain"];
            if (string.IsNullOrEmpty(sendDiscountDatasMain))
            {
                return Content("error");
            }
            Dictionary<int, decimal> dic = new Dictionary<int, decimal>();
            string[] datasStrs = sendDiscountDatasMain.Split(',');
            foreach (string datasStr in datasStrs)
            {
                string[] datasStrDetail = datasStr.Split('_');
                // Duplicate ids, malformed pairs and non-numeric values throw here, just as in the
                // reduction parsing.
                dic.Add(Convert.ToInt32(datasStrDetail[0]), Convert.ToDecimal(datasStrDetail[1]));
            }
            List<PromotionItem> newItems = new List<MetaData.Customer.Model.PromotionItem>();
            IPromotionItemService promotionItemService = new PromotionItemService();
            foreach (var detail in dic)
            {
                int productID = detail.Key;//商品id;
                decimal discount = detail.Value;//折扣
                IProductService productService = new ProductService();
                MIDENIA.MetaData.Product.Model.Product product = productService.Find(p => p.ID == productID);
                // A missing product returns "error" before the old items are touched.
                if (product == null)
                {
                    return Content("error");
                }
                PromotionItem entity = new PromotionItem();
                entity.CreatedBy = String.Empty;
                // The discount is on a ten-point scale. SalesPrice 200 with discount 8.5 gives 200
                // * 0.85 = 170, and a discount of 10 keeps the full price.
                entity.CurrentPrice = product.SalesPrice * (discount / 10);
                entity.DateCreated = DateTime.Now;
                entity.DateModified = DateTime.Now;
                entity.Discount = discount;
                entity.ModifiedBy = String.Empty;
                entity.OriginalPrice = product.SalesPrice;
                entity.ProductID = productID;
                entity.PromotionID = promotionID;
                entity.Reduction = 0;
                newItems.Add(entity);
            }
            // Delete-then-insert, in the same order as PromotionEdit_ReductionNoQuery: the removal
            // is committed before the new items are added.
            PromotionItemRepository promotionItemRepository = new PromotionItemRepository();
            var oldItems = promotionItemRepository.Filter(p => p.PromotionID == promotionID);
            foreach (var promotionItem in oldItems)
            {
                promotionItemRepository.Remove(promotionItem);
            }
            promotionItemRepository.SaveChanges();
            if (newItems.Count > 0)
            {
                if (promotionItemService.AddPromotionItems(newItems) > 0)
                {
                    return Content("ok");
                }
            }
            return Content("error");
        }
        /// <summary>
        /// 修改折扣促销活动后，重新保存促销明细,该类用于-单品，折扣，有优惠券
        /// </summary>
        public ActionResult PromotionEdit_DiscountHasQuery(int promotionID)
        {
            // The body matches PromotionEdit_DiscountNoQuery line for line. It reads the same
            // field and computes the same prices, so the coupon case is not told apart here.
            string sendDiscountDatasMain = Request["sendDiscountDatasMain"];
            if (string.IsNullOrEmpty(sendDiscountDatasMain))
            {
                return Content("error");
            }
            Dictionary<int, decimal> dic = new Dictionary<int, decimal>();
            string[] datasStrs = sendDiscountDatasMain.Split(',');
            foreach (string datasStr in datasStrs)
            {
                string[] datasStrDetail = datasStr.Split('_');
                dic.Add(Convert.ToInt32(datasStrDetail[0]), Convert.ToDecimal(datasStrDetail[1]));
            }
            List<PromotionItem> newItems = new List<MetaData.Customer.Model.PromotionItem>();
            IPromotionItemService promotionItemService = new PromotionItemService();
            foreach (var detail in dic)
            {
                int productID = detail.Key;//商品id;
                decimal discount = detail.Value;//折扣
                IProductService productService = new ProductService();
                MIDENIA.MetaData.Product.Model.Product product = productService.Find(p => p.ID == productID);
                if (product == null)
                {
                    return Content("error");
                }
                PromotionItem entity = new PromotionItem();
                entity.CreatedBy = String.Empty;
                // Ten-point discount scale: SalesPrice 50 with discount 9 gives 45.
                entity.CurrentPrice = product.SalesPrice * (discount / 10);
                entity.DateCreated = DateTime.Now;
                entity.DateModified = DateTime.Now;
                entity.Discount = discount;
                entity.ModifiedBy = String.Empty;
                entity.OriginalPrice = product.SalesPrice;
                entity.ProductID = productID;
                entity.PromotionID = promotionID;
                entity.Reduction = 0;
                newItems.Add(entity);
            }
            PromotionItemRepository promotionItemRepository = new PromotionItemRepository();
            // All rows with this PromotionID are removed and committed before the new rows are
            // inserted.
            var oldItems = promotionItemRepository.Filter(p => p.PromotionID == promotionID);
            foreach (var promotionItem in oldItems)
            {
                promotionItemRepository.Remove(promotionItem);
            }
            promotionItemRepository.SaveChanges();
            if (newItems.Count > 0)
            {
                if (promotionItemService.AddPromotionItems(newItems) > 0)
                {
                    return Content("ok");
                }
            }
            return Content("error");
        }
        /// <summary>
        /// 修改促销活动后，重新保存促销明细,该类用于-单品，折让，有优惠券
        /// </summary>
        public ActionResult PromotionEdit_ReductionHasQuery(int promotionID)
        {
            // The body matches PromotionEdit_ReductionNoQuery and reads the same
            // "sendReductDatasMain" field.
            string sendReductDatasMain = Request["sendReductDatasMain"];
            if (string.IsNullOrEmpty(sendReductDatasMain))
            {
                return Content("error");
            }
            Dictionary<int, decimal> dic = new Dictionary<int, decimal>();
            string[] datasStrs = sendReductDatasMain.Split(',');
            foreach (string datasStr in datasStrs)
            {
                string[] datasStrDetail = datasStr.Split('_');
                dic.Add(Convert.ToInt32(datasStrDetail[0]), Convert.ToDecimal(datasStrDetail[1]));
            }
            List<PromotionItem> newItems = new List<MetaData.Customer.Model.PromotionItem>();
            IPromotionItemService promotionItemService = new PromotionItemService();
            foreach (var detail in dic)
            {
                int productID = detail.Key;//商品id;
                decimal reduction = detail.Value;//抵价扣款
                IProductService productService = new ProductService();
                MIDENIA.MetaData.Product.Model.Product product = productService.Find(p => p.ID == productID);
                if (product == null)
                {
                    return Content("error");
                }
                PromotionItem entity = new PromotionItem();
                entity.CreatedBy = String.Empty;
                // Flat reduction: SalesPrice 30 with reduction 5 gives CurrentPrice 25.
                entity.CurrentPrice = product.SalesPrice - reduction;
                entity.DateCreated = DateTime.Now;
                entity.DateModified = DateTime.Now;
                entity.Discount = 0;
                entity.ModifiedBy = String.Empty;
                entity.OriginalPrice = product.SalesPrice;
                entity.ProductID = productID;
                entity.PromotionID = promotionID;
                entity.Reduction = reduction;
                newItems.Add(entity);
            }
            PromotionItemRepository promotionItemRepository = new PromotionItemRepository();
            var oldItems = promotionItemRepository.Filter(p => p.PromotionID == promotionID);
            foreach (var promotionItem in oldItems)
            {
                promotionItemRepository.Remove(promotionItem);
            }
            // This commit happens even when the insert that follows fails.
            promotionItemRepository.SaveChanges();
            if (newItems.Count > 0)
            {
                if (promotionItemService.AddPromotionItems(newItems) > 0)
                {
                    return Content("ok");
                }
            }
            return Content("error");
        }


        /// <summary>
        /// 修改单品促销活动基础资料
        /// </summary>
        public ActionResult PromotionEdit_BatchProduct(int promotionID)
        {
            // Convert.ToDateTime returns DateTime.MinValue for a missing field and throws
            // FormatException for text it cannot parse.
            DateTime DateStart = Convert.ToDateTime(Request["DateStart"]);
            DateTime DateEnd = Convert.ToDateTime(Request["DateEnd"]);
            string shopTypeCode = Request["shopTypeCode"];
            // The all-shops label is stored as an empty channel code.
            if (shopTypeCode == "全网店铺")
            {
                shopTypeCode = string.Empty;
            }
            // Type stays empty when cuxiaoCheck is neither "Discount" nor "Reduction".
            string Type = string.Empty;
            string cuxiaoCheck = Request["cuxiaoCheck"];
            if (cuxiaoCheck == "Discount")
            {
                Type = "C";
            }
            if (cuxiaoCheck == "Reduction")
            {
                Type = "D";
            }
            int gradeTypeID = 0;
            // int.Parse throws when shopType is missing or not numeric.
            int saleType = int.Parse(Request["shopType"]);
            // The all-grades label maps to GradeID 0. Any other value must be numeric, and a
            // missing value also yields 0 through Convert.ToInt32.
            if (Request["gradeTypeID"] == "所有会员等级")
            {
                gradeTypeID = 0;
            }
            else
            {
                gradeTypeID = Convert.ToInt32(Request["gradeTypeID"]);
            }
            string PromotionName = Request["PromotionName"];
            IPromotionService promotionService = new PromotionService();
            // If no promotion has this id, Find leaves null here and the first assignment below
            // throws NullReferenceException.
            MIDENIA.MetaData.Customer.Model.Promotion promotion = promotionService.Find(p => p.ID == promotionID);
            promotion.ChannelCode = shopTypeCode;
            promotion.DateModified = DateTime.Now;
            promotion.DateStart = DateStart;
            promotion.DateEnd = DateEnd;
            // At per-product scope the header keeps Discount and Reduction at 0, because the
            // amounts are held on each promotion item by the actions above.
            promotion.Discount = 0;
            promotion.GradeID = gradeTypeID;
            promotion.ItemScope = "P";//单品还是整单
            promotion.ModifiedBy = String.Empty;
            promotion.Name = PromotionName;
            promotion.Reduction = 0;
            promotion.RoleID = 0;
            promotion.SaleType = saleType;
            // Every edit resets Status to "N" and clears Tag and RoleID.
            promotion.Status = "N";
            promotion.Tag = "";
            promotion.Type = Type;
            promotionService.Modify(promotion);
            // Returns "ok" whenever no exception occurs, without checking the result of Modify.
            return Content("ok");
        }

        /// <summary>
        /// 整单促销修改基础信息
        /// </summary>
        public ActionResult PromotionEdit_AllProduct(int promotionID)
        {
            DateTime DateStart = Convert.ToDateTime(Request["DateStart"]);
            DateTime DateEnd = Convert.ToDateTime(Request["DateEnd"]);
            string shopTypeCode = Request["shopTypeCode"];
            if (shopTypeCode == "全网店铺")
            {
                shopTypeCode = string.Empty;
            }
            decimal Discount = 0;
            decimal Reduction = 0;
            string Type = string.Empty;
            string cuxiaoCheck = Request["cuxiaoCheck"];
            if (cuxiaoCheck == "Discount")
            {
                // Discount is read only for the discount type, so the other amount stays 0 and
                // Discount and Reduction are never both set.
                Discount = Convert.ToDecimal(Request["Discount"]);
                Type = "C";
            }
            if (cuxiaoCheck == "Reduction")
            {
                Reduction = Convert.ToDecimal(Request["Reduction"]);
                IProductService productService = new ProductService();
                // The check runs across every product, not just those in this promotion. With
                // Reduction 20, any product priced 20 or less rejects the edit before anything is
                // saved.
                var cheaperProduct = productService.Find(p => p.SalesPrice <= Reduction);
                if (cheaperProduct != null)
                {
                    // This message is returned instead of "error", so the caller can show a
                    // specific reason.
                    return Content("ReductionPrice over SalePrice");
                }
                Type = "D";
            }
            int gradeTypeID = 0;
            int saleType = int.Parse(Request["shopType"]);
            if (Request["gradeTypeID"] == "所有会员等级")
            {
                gradeTypeID = 0;
            }
            else
            {
                gradeTypeID = Convert.ToInt32(Request["gradeTypeID"]);
            }
            string PromotionName = Request["PromotionName"];
            IPromotionService promotionService = new PromotionService();
            // A missing promotion gives null here, and the next assignment throws.
            var promotion = promotionService.Find(p => p.ID == promotionID);
            promotion.ChannelCode = shopTypeCode;//增加渠道类型
            promotion.DateModified = DateTime.Now;
            promotion.DateStart = DateStart;
            promotion.DateEnd = DateEnd;
            promotion.Discount = Discount;//folat,0无,买多少折的折扣,
            promotion.GradeID = gradeTypeID;//所有会员等级
            // "A" marks whole-order scope, as opposed to the "P" set by
            // PromotionEdit_BatchProduct. The header's Discount or Reduction applies to the whole
            // order.
            promotion.ItemScope = "A";//单品还是整单
            promotion.ModifiedBy = String.Empty;
            promotion.Name = PromotionName;//促销名字
            promotion.Reduction = Reduction;//Float,0无,JE抵价扣款额
            promotion.RoleID = 0;//所有规则.先不设置此属性
            promotion.SaleType = saleType;
            promotion.Status = "N";
            promotion.Tag = "";
            promotion.Type = Type;
            promotionService.Modify(promotion);
            return Content("ok");
        }
        /// <summary>
        /// 修改短信模板
        /// </summary>
        public ActionResult PromotionEdit_Message(int promotionID, int messageID)
        {
            // promotionID is not used in this action. The template is chosen by messageID alone.
            MessageRepository messageRepository = new MessageRepository();
            var model = messageRepository.Find(m => m.ID == messageID);
            string title = Request["Tag"];
            string messContent = Request["messContent"];
            string checkbox = Request["messCheckbox"];
            // A checked box posts the value "messCheckbox" and keeps the template, updating its
            // title and content. An unchecked box removes it.
            if (checkbox == "messCheckbox")
            {
                // When no template matches messageID, the update branch does nothing and still
                // answers "ok".
                if (model != null)
                {
                    model.Title = title;
                    model.Content = messContent;
                    messageRepository.SaveChanges();
                }
            }
            else
            {
                // Removal runs with whatever Find returned, which may be null when the id does not
                // match.
                messageRepository.Remove(model);
                messageRepository.SaveChanges();
            }
            // "ok" is returned on every path that does not throw.
            return Content("ok");
        }

        /// <summary>
        /// 优惠券方案列表
        /// </summary>
        public ActionResult CouponList()
        {
            // MenuCode falls back to an empty string so Replace never runs on null. '#' characters
            // are stripped, so "#coupon" becomes "coupon".
            string menuCode = Request["MenuCode"] ?? string.Empty;
            ViewData["menuCode"] = menuCode.Replace("#", string.Empty);
            string appCode = Request["appCode"];
            ViewData["appCode"] = appCode;
            return View();
        }
        /// <summary>
        /// 添加优惠券方案
        /// </summary>
        public ActionResult AddCoupon()
        {
            IRoleService roleService = new RoleService();
            // The full role list is materialized for the view under "RoleType".
            List<Role> RoleType = roleService.GetAll().ToList<Role>();
            ViewData["RoleType"] = RoleType;
            GetCoupon();
            return View();
        }
        /// <summary>
        /// 添加促销方案
        /// </summary>
        public ActionResult AddPromotion()
        {
            // Here "RoleType" holds channel types from AppEnum, not roles as in AddCoupon.
            ViewData["RoleType"] = AppEnum.GetChannelType();
            //获取渠道类型
            OpenedService opS = new OpenedService();
            List<Opened> opList = new List<Opened>();
            // The ShopType list always holds exactly one entry: whatever this single code lookup
            // returns.
            var op = opS.GetOpenedByCode("C001");
            opList.Add(op);
            ViewData["ShopType"] = opList;
            // Type and MenuCode are passed through as posted. Unlike CouponList, '#' is not
            // stripped.
            ViewData["type"] = Request["Type"];
            ViewData["menuCode"] = Request["MenuCode"];
            IGradeService ig = new GradeService();
            // All member grades are loaded for the grade selector.
            var gradetypes = ig.GetAll().ToList();
            ViewData["GradeTypes"] = gradetypes;
            return View();
        }
    }

}

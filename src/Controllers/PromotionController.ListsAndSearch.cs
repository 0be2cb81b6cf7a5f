/*
 * Supports promotion and coupon administration. It issues coupons to selected customers, builds a
 * promotion message code for a coupon, and searches products by name or outer code. Matching
 * products are filtered by the channels they are listed in, and each one is rendered as an HTML
 * table row for a discount or reduction editor. The file also pages promotion and coupon lists
 * into partial views, cancels coupons, and looks up members. At the end are small predicates over
 * PromotionReport status and dates. Most actions create their own service or repository instance
 * per call and read extra inputs straight from Request.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using MIDENIA.Framework.Web.Mvc;
using MIDENIA.MetaData.Customer.Model;
using MIDENIA.MetaData.Customer.Report;
using MIDENIA.MetaData.Market.Model;
using MIDENIA.MetaData.Product.Model;
using MIDENIA.Service.Customer.Repositories;
using MIDENIA.Service.Customer.Services;
using MIDENIA.Service.Customer.Services.Interfaces;
using MIDENIA.Service.Order.Const;
using MIDENIA.Service.Market.Repositories;
using MIDENIA.Service.Market.Services;
using MIDENIA.Service.Product.Services;
using MIDENIA.Service.Product.Services.Interfaces;
using V5ESB.Utilities;

namespace MIDENIA.App.BMC.UI.Controllers
{
    /// <summary>
    /// 促销管理控制器
    /// </summary>
    public partial class PromotionController : Infrastructure.AuthorizedController
    {

        #region 私有变量
        /// <summary>
        /// Created by the field initializer each time a controller instance is made; the actions
        /// below create their own service instances instead of reading this field.
        /// </summary>
        private IPromotionService promotionService = new PromotionService();
        #endregion


        #region    Action方法

        /// <summary>
        /// Creates one Coupon whose TotalCount is the number of eligible customers, then one
        /// CustomerCoupon per eligible customer. Only customers with Status 0 are eligible. For
        /// example, statuses 0, 1 and 0 give two IDs, TotalCount 2 and two CustomerCoupon rows. The
        /// result is a status string: "ok" on success, "Not StraightPin" for an empty list, and "on
        /// IsLock" when no customer has Status 0.
        /// </summary>
        public string AddCouponAndCustomerCoupon(string channelCode, int gradeId, int saleType,
          DateTime  dateStart, DateTime dateFinish,int amount,List<Customer> customer)
        {
            var couponRepository = new CouponRepository();
            var customerCoupouRepository = new CustomerCouponRepository();
            // An empty list returns before any repository work, so no coupon is written.
            if (customer.Count == 0)
            {
                return "Not StraightPin";
            }
            List<int> customerIDs = new List<int>();
            for (var i = 0; i < customer.Count; i++)
            {
                if (customer[i].Status == 0)
                {
                    customerIDs.Add(customer[i].ID);
                }
            }
            // The coupon is created only if at least one customer passed the Status filter.
            // Otherwise control falls through to the final return.
            if (customerIDs.Count != 0)
            {
                Coupon coupon = new Coupon();
                coupon.Amount = amount;
                // GetCurrentUser is called twice, once for CreatedBy and once for ModifiedBy. Both
                // values are copied to every CustomerCoupon below.
                coupon.CreatedBy = GetCurrentUser().UserCode;
                coupon.DateCreated = DateTime.Now;
                coupon.DateModified = DateTime.Now;
                coupon.GradeID = gradeId;
                coupon.ChannelCode = channelCode;
                coupon.Status = "N";
                coupon.ModifiedBy = GetCurrentUser().UserCode;
                coupon.MessageID = 1;
                coupon.DateExpired = dateFinish;
                coupon.DateStart = dateStart;
                coupon.TotalCount = customerIDs.Count;
                coupon.SaleType = saleType;
                coupon.UsedCount = 0;
                couponRepository.Add(coupon);//添加优惠劵

                // Saved before the loop because each CustomerCoupon reads coupon.ID as its
                // CouponID.
                couponRepository.SaveChanges();


                for (int i = 0; i < customerIDs.Count; i++)
                {
                    CustomerCoupon customerCoupon = new CustomerCoupon();
                    // Each customer coupon gets its own random GUID in upper case as its
                    // redeemable code, so codes differ even within the same coupon.
                    customerCoupon.CouponCode = Guid.NewGuid().ToString().ToUpper();
                    customerCoupon.CouponID = coupon.ID;
                    customerCoupon.CreatedBy = coupon.CreatedBy;
                    customerCoupon.CustomerID = customerIDs[i];
                    // Each child row copies the coupon's dates and status instead of taking new
                    // timestamps, so all rows share the coupon's creation time.
                    customerCoupon.DateCreated = coupon.DateCreated;
                    customerCoupon.DateModified = coupon.DateModified;
                    customerCoupon.Status = coupon.Status;
                    customerCoupon.ModifiedBy = coupon.ModifiedBy;
                    customerCoupouRepository.Add(customerCoupon);
                    // SaveChanges runs once per customer, so each row is persisted as soon as it
                    // is added rather than in one batch.
                    customerCoupouRepository.SaveChanges();
                }
                return "ok";
            }
                return "on IsLock";
        }

        /// <summary>
        /// 新增促销信息
        /// </summary>
        /// <param name="coupon">优惠劵对象</param>
        /// <returns></returns>
        private  int AddPromotion_Message(Coupon coupon)
        {
            // Both request values are read here, but the message built below uses fixed title and
            // content.
            var tag = Request["Tag"];
            var messContent = Request["messContent"];

            //生成msgCode
            string couponID = coupon.ID.ToString();
            // Left-pads the coupon ID with zeros to six digits. For example, ID 42 gives
            // "P000042". An ID of seven or more digits gives a zero or negative count, so no zeros
            // are added: 1234567 gives "P1234567".
            int zeroCount = 6 - couponID.Length;
            string zeros = string.Empty;
            for (int i = 0; i < zeroCount; i++)
            {
                zeros += "0";
            }
            string msgCode = "P" + zeros + couponID;

            // The message is typed "C", uses fixed Chinese title and content, and records the
            // client IP from the current request.
            Message message = new Message();
            message.Code = msgCode;
            message.Content = "优惠劵";
            message.CreateDate = DateTime.Now;
            message.ModifyDate = DateTime.Now;
            message.SendUserIP = Request.UserHostAddress;
            message.Source = 0;
            message.Title = "优惠劵";
            message.Type = "C";

            IMessageService messageService = new MessageService();

            // The service result is collapsed to 1 when it is greater than zero and to -1
            // otherwise, so callers only see success or failure.
            if (messageService.AddAndMofifyPromotion(message, coupon.ID) > 0)
            {
                //保存成功
                return 1;
            }
            else
            {
                //保存失败
                return -1;
            }
        }


        /// <summary>
        /// 获取根据商品名称或商品编码模糊查询
        /// </summary>
        /// <returns></returns>
        public ActionResult GetTableList()
        {
            IProductService _productService = new ProductService();
            #region 获取参数
            // A missing txtSearch becomes an empty string. Angle brackets are then stripped so the
            // term cannot carry tags.
            var txtSearchCondiction = Request["txtSearch"] != null ? Request["txtSearch"].Trim() : "";

            txtSearchCondiction = txtSearchCondiction.Replace("<", "").Replace(">", "");
           
            // The fixed prompt string and a blank term both return "no data" before any database
            // query.
            if (txtSearchCondiction == "请输入商品名称或商家编码" || txtSearchCondiction.Trim().Length == 0)
            {
                return Content("no data");
            }
            // channelCode selects the matching rule below: 0, 1 or 2. Any other value keeps no
            // products and ends in "no data".
            int channelCode = Convert.ToInt32(Request["channelCode"]);
            string shop = Request["shop"];
            ShopService shopSer = new ShopService();
            // openedList holds the codes of the shops the service reports as opened. Rules 0 and 1
            // require a product to be listed in every one of them.
            List<string> openedList = shopSer.GetImpowerOpenedForProduct().Select(x => x.Code).ToList();
            IItemInChannelService itemInChannelSer = new ItemInChannelService();
            #endregion
            #region 模糊查询匹配的商品
            List<Product> products = new List<Product>();
            List<string> shopTypeList = new List<string>();
            List<Product> finalProducts = new List<Product>();

            // checkRepeatProductIDs is a comma-separated list of product IDs to exclude from the
            // search. Each entry must parse as an int, or Convert.ToInt32 throws.
            var checkRepeatProductIDs = Request["checkRepeatProductIDs"];
            if (checkRepeatProductIDs.Length > 0)
            {
                var listIDs = new List<int>();
                var checkRepeatProductIDsTemp = checkRepeatProductIDs.Split(',');
                int productIDTemp = 0;
                foreach (var id in checkRepeatProductIDsTemp)
                {
                    productIDTemp = Convert.ToInt32(id);
                    listIDs.Add(productIDTemp);
                }
                //过滤掉重复的商品
                products = _productService.Filter(x => !x.IsDel
                    && !listIDs.Contains(x.ID) && (x.Name.Contains(txtSearchCondiction)
                   || x.OuterCode.Contains(txtSearchCondiction))
                    ).ToList();
            }
            else
            {
                // Without exclusions, only the name or outer-code match and the IsDel check apply.
                products = _productService.Filter(x => (x.Name.Contains(txtSearchCondiction)
                   || x.OuterCode.Contains(txtSearchCondiction)) && !x.IsDel
                    ).ToList();
            }
            #endregion

            #region 对匹配的商品进行筛选
            if (products.Count() > 0)
            {
                foreach(var product in products){
                    // shopTypeList is shared across loop iterations, so it must be cleared for
                    // each product. Otherwise one product's channels would count toward the next.
                    shopTypeList.Clear();
                    var itemInChannels = itemInChannelSer.Filter(x => x.ProductID == product.ID).ToList();
                    foreach (var temp in itemInChannels)
                    {
                        // A channel counts for the product if its code is C002 or C001, or if it
                        // has an OuterNo that is neither "0" nor blank.
                        if (temp.ChannelCode == "C002")
                        {
                            shopTypeList.Add(temp.ChannelCode);
                        }
                        else if (temp.ChannelCode == "C001")
                        {
                            shopTypeList.Add(temp.ChannelCode);
                        }
                        else if (temp.OuterNo != "0" && temp.OuterNo.Trim() != "")
                        {
                            shopTypeList.Add(temp.ChannelCode);
                        }

                    }
                    #region 判断是否匹配网络版
                    // Rule 0 keeps a product only when its channel list is non-empty and contains
                    // every opened shop code. For example, with opened codes C001 and C002,
                    // channels {C001, C002, C005} pass, but {C001} fails. With no opened codes,
                    // any product with at least one channel passes.
                    if (channelCode == 0)
                    {
                        var matcherFlag = true;
                        if (shopTypeList.Count() > 0)
                        {
                            foreach (var shopType in openedList)
                            {
                                if (!shopTypeList.Contains(shopType))
                                {
                                    matcherFlag = false;
                                }
                            }
                        }
                        else
                        {
                            matcherFlag = false;
                        }
                        if (matcherFlag)
                        {
                            finalProducts.Add(product);
                        }
                    }

                    #endregion
                    #region 判断是否匹配全网分销(对应于分营销应用 UI 上的全网分销)
                    // Rule 2 keeps a product only if C002 is among its counted channels.
                    if (channelCode == 2)
                    {
                        var matcherFlag = false;
                        if (shopTypeList.Count() > 0)
                        {
                            if (shopTypeList.Contains("C002"))
                            {
                                matcherFlag = true;
                            }
                        }
                        if (matcherFlag)
                        {
                            finalProducts.Add(product);
                        }
                    }
                    #endregion
                    #region 判断是否匹配精细网营
                    if (channelCode == 1)
                    {
                        var matcherFlag = true;
                        // When shop equals this literal, rule 1 uses the same all-opened-shops
                        // test as rule 0. Otherwise the product must be listed in the single
                        // channel named by shop.
                        if (shop == "全网店铺")
                        {
                            if (shopTypeList.Count() > 0)
                            {
                                foreach (var shopType in openedList)
                                {
                                    if (!shopTypeList.Contains(shopType))
                                    {
                                        matcherFlag = false;
                                    }
                                }
                            }
                            else
                            {
                                matcherFlag = false;
                            }
                            if (matcherFlag)
                            {
                                finalProducts.Add(product);
                            }
                        }
                        else
                        {
                            if (shopTypeList.Count() > 0)
                            {
                                if (!shopTypeList.Contains(shop))
                                {
                                    matcherFlag = false;
                                }
                            }
                            else
                            {
                                matcherFlag = false;
                            }
                            if (matcherFlag)
                            {
                                finalProducts.Add(product);
                            }
                        }
                    }
                    #endregion
                }
            }
            else if (checkRepeatProductIDs.Length > 0)
            {
                return Content("product repeat");
            }
            #endregion
            #region 根据是 折扣 还是 满减 bindHtml
            // Selects the row template by exact match on "discount" or "reduction". Any other
            // value returns empty content even when products were found.
            var discountOrReduction = Request["discountOrReduction"];
            if (finalProducts.Count() > 0)
            {
                var promote = "";
                if (discountOrReduction == "discount")
                {
                    promote = this.getDiscountTable(finalProducts);
                }
                if (discountOrReduction == "reduction")
                {
                    promote = this.getReductionTable(finalProducts);
                }
                return Content(promote);
            }
            else
            {
                return Content("no data");
            }
            #endregion
        }

        /// <summary>
        /// 生成商品搜索的html (满减)
        /// </summary>
        /// <param name="products"></param>
        /// <returns></returns>
        public string getReductionTable(List<Product> products)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var product in products)
            {
                sb.Append("<tr class='tr-Current'>");
                sb.Append("<td>");
                sb.Append("<div class='cell'>");
                sb.Append("<label>");
                sb.Append("<input type='checkbox' id='checkbox_" + product.ID + "' onclick='CheckThis()' value='' name='sub'/>");
                sb.Append("</label>");
                sb.Append("</div>");
                sb.Append("</td>");

                sb.Append("<td>");
                sb.Append("<div class='cell'>");
                // Name and OuterCode are user-editable text, so they are HTML-encoded. The numeric
                // ID, SalesPrice and Stock are appended as they are.
                sb.Append(HttpUtility.HtmlEncode(product.Name));
                sb.Append("</div>");
                sb.Append("</td>");

                sb.Append("<td>");
                sb.Append("<div class='cell' name='SalesPrice'>");
                sb.Append(product.SalesPrice);
                sb.Append("</div>");
                sb.Append("</td>");

                sb.Append("<td>");
                sb.Append("<div class='cell'>");
                sb.Append("<input name='ReductionNumber' class='w50 h20' />");
                sb.Append("</div>");
                sb.Append("</td>");

                sb.Append("<td>");
                sb.Append("<div class='cell' name='CurrentPrice'>");
                sb.Append("</div>");
                sb.Append("</td>");

                sb.Append("<td>");
                sb.Append("<div class='cell'>");
                sb.Append(HttpUtility.HtmlEncode(product.OuterCode));
                sb.Append("</div>");
                sb.Append("</td>");

                sb.Append("<td>");
                sb.Append("<div class='cell'>");
                sb.Append(product.Stock);
                sb.Append("</div>");
                sb.Append("</td>");

                sb.Append("<td>");
                sb.Append("<div class='cell'>");
                sb.Append("<a class='c07 r15' href='javascript:void(0);' onclick='DeleteRow(event);'>删除</a>");
                sb.Append("</div>");
                sb.Append("</td>");

                sb.Append("<td>");
                sb.Append("<div class='cell'>");
                sb.Append("</div>");
                sb.Append("</td>");
                sb.Append("</tr>");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 生成商品搜索的html (折扣)
        /// </summary>
        /// <param name="products"></param>
        /// <returns></returns>
        public string getDiscountTable(List<Product> products)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var product in products)
            {
                sb.Append("<tr class='tr-Current'>");
                sb.Append("<td>");
                sb.Append("<div class='cell'>");
                sb.Append("<label>");
                sb.Append("<input type='checkbox' id='checkbox_" + product.ID + "' onclick='CheckThis()' value='' name='sub'/>");
                sb.Append("</label>");
                sb.Append("</div>");
                sb.Append("</td>");

                sb.Append("<td>");
                sb.Append("<div class='cell'>");
                // Encoded for the same reason as in the reduction table, since this text goes
                // straight into markup.
                sb.Append(HttpUtility.HtmlEncode(product.Name));
                sb.Append("</div>");
                sb.Append("</td>");

                sb.Append("<td>");
                sb.Append("<div class='cell' name='SalesPrice'>");
                sb.Append(product.SalesPrice);
                sb.Append("</div>");
                sb.Append("</td>");

                sb.Append("<td>");
                sb.Append("<div class='cell'>");
                sb.Append("<input name='DiscountNumber' class='w50 h20' />");
                sb.Append("</div>");
                sb.Append("</td>");

                sb.Append("<td>");
                sb.Append("<div class='cell' name='CurrentPrice'>");
                sb.Append("</div>");
                sb.Append("</td>");

                sb.Append("<td>");
                sb.Append("<div class='cell'>");
                sb.Append(HttpUtility.HtmlEncode(product.OuterCode));
                sb.Append("</div>");
                sb.Append("</td>");

                sb.Append("<td>");
                sb.Append("<div class='cell'>");
                sb.Append(product.Stock);
                sb.Append("</div>");
                sb.Append("</td>");

                sb.Append("<td>");
                sb.Append("<div class='cell'>");
                sb.Append("<a  class='c07 r15' href='javascript:void(0);' onclick='DeleteRow(event);'>删除</a>");
                sb.Append("</div>");
                sb.Append("</td>");

                sb.Append("<td>");
                sb.Append("<div class='cell'>");
                sb.Append("</div>");
                sb.Append("</td>");
                sb.Append("</tr>");
            }
            return sb.ToString();
        }



        /// <summary>
        /// 与进入列表页面,获取数据列表
        /// </summary>
        /// <returns></returns>
        public ActionResult GetShowPromotionView(int CurrentPageIndex, string openedCode, string type)
        {
            if (!string.IsNullOrEmpty(openedCode) && openedCode != "openedCode")
            {
                ViewData["openedCode"] = openedCode;
            }
            if (CurrentPageIndex == 0)
            { openedCode = ""; }
            ViewData["type"] = type;
            int totalCount;
            int pageSize = 15;//当前页的记录
            // The list query uses the request's "type" value, while the type parameter only fills
            // ViewData.
            string type1 = Request["type"];
            string Where = Request["Where"];
            string Groups = Request["Groups"];
            var _PromotionService = new PromotionService();
            var pagedList = new PagedList<PromotionReport>();
            pagedList.CurrentPageIndex = CurrentPageIndex;
            // Sorting by ID descending happens after the service returns a page, so it orders rows
            // within that page only.
            pagedList.DataSource = _PromotionService.GetPromotionList(type1, Where, Groups, pageSize, CurrentPageIndex, out  totalCount, openedCode).OrderByDescending(x => x.ID).ToList();
            pagedList.TotalRecords = totalCount;
            // PagesNumber is set to the number of rows on the current page, which is at most
            // pageSize, that is 15.
            pagedList.PagesNumber = pagedList.DataSource.Count;

            return PartialView("PromotionView", pagedList);
        }

        /// <summary>
        /// 列表页面获取优惠券
        /// </summary>
        /// <returns></returns>
        public ActionResult GetShowCouponView(int CurrentPageIndex)
        {
            var _GradeRepository = new GradeRepository();
            var _ShopRepository = new ShopRepository();
            var _CustomerRepository = new CustomerRepository();
            // Every grade, shop and customer is loaded in full into ViewData for the view's
            // selectors.
            ViewData["GradeID"] = _GradeRepository.Get().ToList();
            ViewData["shop"] = _ShopRepository.Get().ToList();
            ViewData["customer"] = _CustomerRepository.Get().ToList();
            int totalCount;
            int pageSize = 15;//当前页的记录
            string Where = Request["Where"];//查询类条件
            string Groups = Request["Groups"];//分组条件 1.0.0
            CouponService couponService = new CouponService();
            PagedList<CouponReport> pagedList = new PagedList<CouponReport>();
            pagedList.CurrentPageIndex = CurrentPageIndex;
            // These extra counts are computed only when a Groups value is posted. The first parsed
            // group gives the channel code. The second is folded into the group strings for the
            // three d-suffixed counts.
            if (Groups != null)//1.0.0
            {
               var  GroupValue = ParseGroups(Groups);
               var ChannelCode = GetGroupValue(GroupValue[0]);
               // Only when the channel equals SysConst.PLATFORM are three further counts added,
               // with q1, q2 and q3 suffixes. For other channels those ViewData keys stay unset.
               if (ChannelCode == SysConst.PLATFORM)
               {
                   ViewData["quanBu"] = couponService.GetCoupOnCount(Where, string.Format("AppCode-{0},q1", ChannelCode));
                   ViewData["zhiXiao"] = couponService.GetCoupOnCount(Where, string.Format("AppCode-{0},q2", ChannelCode));
                   ViewData["fenXiao"] = couponService.GetCoupOnCount(Where, string.Format("AppCode-{0},q3", ChannelCode));
               }
               ViewData["tempJXZ"] = couponService.GetCoupOnCount(Where, string.Format("AppCode-{0},{1},d1", ChannelCode, GroupValue[1]));
               ViewData["temoGQ"] = couponService.GetCoupOnCount(Where, string.Format("AppCode-{0},{1},d2", ChannelCode, GroupValue[1]));
               ViewData["temoZF"] = couponService.GetCoupOnCount(Where, string.Format("AppCode-{0},{1},d3", ChannelCode, GroupValue[1]));
            }
            // The page query receives the raw Where and Groups strings, not the parsed values.
            pagedList.DataSource = couponService.GetCouponList(Where, Groups, pageSize, CurrentPageIndex, out  totalCount);
            pagedList.TotalRecords = totalCount;
            pagedList.PagesNumber = pagedList.DataSource.Count;

            return PartialView("CouponView", pagedList);
        }

        /// <summary>
        /// 操作状态
        /// </summary>
        /// <param name="srt"></param>
        /// <returns></returns>
        public string SetCancel(string srt)
        {
            // srt must be a JSON array of ID strings. A malformed array throws inside the try
            // block, so the caller gets the error JSON instead of an exception.
            try
            {
                List<string> IDes = AppHelper.JsonDeserialize<List<string>>(srt);
                CouponService couponService = new CouponService();
                return couponService.SetCancel(IDes);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                // Any failure, from parsing or from the service, is logged in full. The caller
                // receives an Error with code "-1" and the exception message, serialized as JSON.
                return new MIDENIA.Framework.MetaData.Messaging.Error("-1", ex.Message).ToJson(); ;
            }
        }


        /// <summary>
        /// 作废
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public string SetSingleCancel(int ID)
        {
            // Same contract as SetCancel: either the service's string or the "-1" error JSON after
            // logging.
            try
            {
                CouponService couponService = new CouponService();
                return couponService.SetSingleCancel(ID);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                return new MIDENIA.Framework.MetaData.Messaging.Error("-1", ex.Message).ToJson(); ;
            }
        }

        /// <summary>
        /// 获取相关促销下的会员
        /// </summary>
        /// <param name="shopType"></param>
        /// <returns></returns>
        public string GetAssociator(int shopType)
        {
            // Passes the request's shopType to a fresh PromotionService and returns its string as
            // it is.
            PromotionService _PromotionService = new PromotionService();
            return _PromotionService.GetAssociator(shopType);
        }


        /// <summary>
        /// 根据会员名称查找，优惠券适用会员
        /// </summary>
        /// <param name="Name"></param>
        /// <returns></returns>
        public string GetMember(string Name)
        {
            // Looks up members by the given name through a fresh PromotionService and returns the
            // service's string unchanged.
            PromotionService _PromotionService = new PromotionService();
            return _PromotionService.GetMember(Name);
        }
        #endregion
        /// <summary>
        /// 集下所有的促销条件
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private static bool IsInProgress(PromotionReport p)
        {
            // True only for status "N" when the current time lies strictly between DateStart and
            // DateEnd. A promotion exactly at either bound does not count.
            return (p.Status == "N" && p.DateEnd > DateTime.Now && p.DateStart < DateTime.Now);
        }

        /// <summary>
        /// Ignores status, so a cancelled promotion whose end date has passed also counts as
        /// expired.
        /// </summary>
        private static bool IsExpired(PromotionReport p)
        {
            return DateTime.Now > p.DateEnd;
        }

        /// <summary>
        /// Status "C" with an end date still in the future. A cancelled promotion that has not
        /// started also satisfies IsNotStarted.
        /// </summary>
        private static bool IsCancelledBeforeEnd(PromotionReport p)
        {
            return (p.Status == "C" && p.DateEnd > DateTime.Now);
        }

        /// <summary>
        /// Looks only at the start date, regardless of status.
        /// </summary>
        private static bool IsNotStarted(PromotionReport p)
        {
            return p.DateStart > DateTime.Now;
        }

        /// <summary>
        /// SaleType 0 passes this test and IsSaleTypeSevenOrAll, so a type-0 promotion matches both
        /// filters.
        /// </summary>
        private static bool IsSaleTypeOneOrAll(PromotionReport p)
        {
            return (p.SaleType == 1) || (p.SaleType == 0);
        }

        private static bool IsSaleTypeSevenOrAll(PromotionReport p)
        {
            return (p.SaleType == 7) || (p.SaleType == 0);
        }

        /// <summary>
        /// GetProductIDFirst through GetProductIDFourth each return PromotionItem.ProductID with no
        /// other logic, so they give the same result for the same item.
        /// </summary>
        private static int GetProductIDFirst(PromotionItem l)
        {
            return l.ProductID;
        }

        private static int GetProductIDSecond(PromotionItem l)
        {
            return l.ProductID;
        }

        private static int GetProductIDThird(PromotionItem l)
        {
            return l.ProductID;
        }

        private static int GetProductIDFourth(PromotionItem l)
        {
            return l.ProductID;
        }
    }
}

/*
 * Handles the back-office requests that create, delete and close promotions, attach a group
 * message to a promotion, fill dependent drop-down lists and issue coupons. Most actions reply
 * with short text such as "ok", "no" or "error" for the page script to read. A promotion for
 * chosen products is built in two steps: AddPromotion has AddPromotion_BatchProduct fill and add a
 * Promotion object it passes in. It then gives that object's ID to AddPromotion_Discount or
 * AddPromotion_Reduction, which price each product and save the items, removing the header again
 * when no items are stored. A whole-store promotion is saved in one step by
 * AddPromotion_AllProduct, and either path can then call AddPromotion_AllProduct_Message. Most
 * methods create their own service or repository objects with new.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using MIDENIA.Framework.Const;
using MIDENIA.MetaData.Customer.Model;
using MIDENIA.MetaData.Market.Model;
using MIDENIA.MetaData.Product.Model;
using MIDENIA.Service.Customer.Repositories;
using MIDENIA.Service.Customer.Services;
using MIDENIA.Service.Customer.Services.Interfaces;
using MIDENIA.Service.Market.Services;
using MIDENIA.Service.Product.Services;


namespace MIDENIA.App.BMC.UI.Controllers
{
    public partial class PromotionController : MIDENIA.App.BMC.UI.Infrastructure.AuthorizedController
    {
        #region 促销活动明细添加
        /// <summary>
        /// Reads sendDiscountDatas as comma-separated "productID_value" pairs, for example
        /// "12_8,15_9.5", and turns each pair into a PromotionItem priced from that product's
        /// current SalesPrice. It saves them in one batch under a promotion that must already be
        /// stored. An empty field returns "error" before the promotion is touched.
        /// </summary>
        public ActionResult AddPromotion_Discount(int currentPromotionID)
        {
            string sendDiscountDatas = Request["sendDiscountDatas"];

            if (string.IsNullOrEmpty(sendDiscountDatas))
                return Content("error");


            // Keyed by product ID, so a product listed twice makes Dictionary.Add throw, and a
            // pair without "_" fails when twoStrs[1] is read. Convert.ToDecimal parses with the
            // current culture.
            Dictionary<int, decimal> dic = new Dictionary<int, decimal>();
            string[] oneStrs = sendDiscountDatas.Split(',');
            foreach (string oneStr in oneStrs)
            {
                string[] twoStrs = oneStr.Split('_');
                dic.Add(Convert.ToInt32(twoStrs[0]), Convert.ToDecimal(twoStrs[1]));
            }

            List<PromotionItem> promotionItems = new List<PromotionItem>();

            int productID = 0;
            foreach (KeyValuePair<int, decimal> k in dic)
            {
                productID = k.Key;
                decimal reductValue = k.Value;
                IProductService productService = new ProductService();
                Product model = productService.Find(p => p.ID == productID);
                PromotionItem promotionItem = new PromotionItem();
                promotionItem.CreatedBy = string.Empty;
                // The value is the discount in tenths (折) of the sales price that remains, as the
                // edit actions read it. For example, a price of 200 with a value of 8 gives
                // 200 * (8 / 10) = 160.
                promotionItem.CurrentPrice = model.SalesPrice * (reductValue / 10);
                promotionItem.DateCreated = DateTime.Now;
                promotionItem.DateModified = DateTime.Now;
                // Discount keeps the raw value and Reduction is 0; AddPromotion_Reduction fills
                // these two the other way round.
                promotionItem.Discount = reductValue;
                promotionItem.ModifiedBy = string.Empty;
                promotionItem.OriginalPrice = model.SalesPrice;
                promotionItem.ProductID = productID;
                promotionItem.PromotionID = currentPromotionID;
                promotionItem.Reduction = 0;
                promotionItems.Add(promotionItem);

            }

            IPromotionItemService promotionItemService = new PromotionItemService();
            if (promotionItems.Count > 0)
            {

                // A save that stores no rows counts as failure: the promotion header saved earlier
                // by AddPromotion_BatchProduct is fetched and removed, so no promotion is left
                // without its items, and "error" goes back to the page.
                int savedRows = promotionItemService.AddPromotionItems(promotionItems);
                if (savedRows > 0) return Content("ok");
                else
                {
                    IPromotionService promotionService = new PromotionService();
                    var prom = promotionService.GetPromotion(currentPromotionID);
                    promotionService.Remove(prom);
                    return Content("error");
                }
            }
            else
            {
                IPromotionService promotionService = new PromotionService();
                var prom = promotionService.GetPromotion(currentPromotionID);
                promotionService.Remove(prom);
                return Content("error");
            }

        }

        /// <summary>
        /// Same parse-and-save flow as AddPromotion_Discount, but the value in each
        /// "productID_value" pair of sendReductDatas is an amount taken off the price rather than a
        /// rate.
        /// </summary>
        public ActionResult AddPromotion_Reduction(int currentPromotionID)
        {
            string sendReductDatas = Request["sendReductDatas"];

            if (string.IsNullOrEmpty(sendReductDatas))
                return Content("error");
            //产生商品ID和reductValue的字典集合
            Dictionary<int, decimal> dic = new Dictionary<int, decimal>();
            string[] oneStrs = sendReductDatas.Split(',');
            foreach (string oneStr in oneStrs)
            {
                string[] twoStrs = oneStr.Split('_');
                // As in the discount action, a repeated product ID or a pair without "_" throws
                // here.
                dic.Add(Convert.ToInt32(twoStrs[0]), Convert.ToDecimal(twoStrs[1]));
            }

            //更具商品的ID和reductValue批量添加promotionItem
            List<PromotionItem> promotionItems = new List<PromotionItem>();
                foreach (KeyValuePair<int, decimal> k in dic)
                {
                    int productID = k.Key;
                    decimal reductValue = k.Value;
                    IProductService productService = new ProductService();
                    Product model = productService.Find(p => p.ID == productID);
                    PromotionItem promotionItem = new PromotionItem();
                    promotionItem.CreatedBy = string.Empty;
                    // Example: SalesPrice 200 with a value of 30 gives CurrentPrice 170, while
                    // OriginalPrice keeps 200 and Discount stays 0.
                    promotionItem.CurrentPrice = model.SalesPrice - reductValue;//= 现价 - 优惠价格
                    promotionItem.DateCreated = DateTime.Now;
                    promotionItem.DateModified = DateTime.Now;
                    promotionItem.Discount = 0;
                    promotionItem.ModifiedBy = string.Empty;
                    promotionItem.OriginalPrice = model.SalesPrice;
                    promotionItem.ProductID = productID;
                    promotionItem.PromotionID = currentPromotionID;
                    promotionItem.Reduction = reductValue;

                    promotionItems.Add(promotionItem);

                }


            //批量添加promotionItem
            IPromotionItemService promotionItemService = new PromotionItemService();
            if (promotionItems.Count>0)
            {

                // As in the discount action, a save that stores nothing removes the promotion
                // header before replying "error".
                int savedRows = promotionItemService.AddPromotionItems(promotionItems);
                if (savedRows > 0) return Content("ok");
                else
                {
                    IPromotionService promotionService = new PromotionService();
                    var prom = promotionService.GetPromotion(currentPromotionID);
                    promotionService.Remove(prom);
                    return Content("error");
                }
            }
            else
            {
                IPromotionService promotionService = new PromotionService();
                var prom = promotionService.GetPromotion(currentPromotionID);
                promotionService.Remove(prom);
                return Content("error");
            }
        }

        #endregion


        #region 添加促销活动
        /// <summary>
        /// 提交添加促销活动：ItemScope为"A"时整单(全部商品)，否则单品，单品的促销商品随表单提交(sendDiscountDatas或sendReductDatas)；
        /// 勾选messCheckbox时保存短信模板
        /// </summary>
        [System.Web.Mvc.HttpPost]
        public ActionResult AddPromotion(FormCollection formCollection)
        {
            // ItemScope "A" takes the whole-store path, which saves the header and the optional
            // message itself and never creates product items.
            if (Request["ItemScope"] == "A")
            {
                return AddPromotion_AllProduct();
            }
            // The same Promotion object is filled and added by AddPromotion_BatchProduct, and its
            // ID and Type are read afterwards. The item actions therefore work with the header
            // just added, as long as Add writes the new key back into the object.
            Promotion promotion = new Promotion();
            var result = (ContentResult)AddPromotion_BatchProduct(promotion);
            if (result.Content == "ok")
            {
                // Type "C" (cuxiaoCheck "Discount") leads to discount items. Any other type leads
                // to reduction items, including the empty type left when cuxiaoCheck matches
                // neither option.
                result = (ContentResult)(promotion.Type == "C" ? AddPromotion_Discount(promotion.ID) : AddPromotion_Reduction(promotion.ID));
                // The message is saved only after both the header and its items are stored; its
                // outcome does not change the reply.
                if (result.Content == "ok" && Request["messCheckbox"] == "messCheckbox")
                {
                    AddPromotion_AllProduct_Message(promotion);
                }
            }
            // The reply comes from whichever step ran last: "no" from the header save, or
            // "ok"/"error" from the item action.
            return result;
        }

        /// <summary>
        /// 批量商品全店铺添加促销活动
        /// </summary>
        /// <returns></returns>
        private ActionResult AddPromotion_BatchProduct( Promotion promotion)
        {  
            #region 促销活动的值

            //促销活动开始时间
            DateTime dateStart = Convert.ToDateTime(Request["DateStart"]);

            //促销活动结束时间
            DateTime dateEnd = Convert.ToDateTime(Request["DateEnd"]);

            //销售渠道店铺代号
            string shopTypeCode = Request["shopTypeCode"];
            // The all-shops choice is stored as an empty channel code.
            if (shopTypeCode == "全网店铺") shopTypeCode = string.Empty;

            //折扣
            decimal discount = 0.00m;

            //折扣 减价
            decimal reduction = 0.00m;

            //根据折扣类型，赋值优惠类型
            string type = string.Empty;
            string cuxiaoCheck = Request["cuxiaoCheck"];
            if (cuxiaoCheck == "Discount")
            {
                type = "C";
            }
            if (cuxiaoCheck == "Reduction")
            {
                type = "D";
            }

            //所属功能角色  用户或导购
            int roleID = 0;


            //级别类型ID，如果页面下拉的是 所有会员等级，则会员等级类型ID的值为0
            int shopType = int.Parse(Request["shopType"]);
            int gradeTypeID = 0;
            if (Request["gradeTypeID"] == "所有会员等级")
            {
                gradeTypeID = 0;
            }
            else
            {
                gradeTypeID = Convert.ToInt32(Request["gradeTypeID"]);
            }

            string Name = Request["PromotionName"];


            promotion.ChannelCode = shopTypeCode;
            promotion.CreatedBy = string.Empty;
            promotion.DateCreated = DateTime.Now;
            promotion.DateEnd = dateEnd;
            promotion.DateModified = DateTime.Now;
            promotion.DateStart = dateStart;
            // Discount and Reduction stay 0 on a per-product header, because each PromotionItem
            // carries its own value.
            promotion.Discount = discount;
            promotion.GradeID = gradeTypeID;
            // ItemScope "P" here and "A" in AddPromotion_AllProduct separate the two kinds of
            // promotion header.
            promotion.ItemScope = "P";
            promotion.ModifiedBy = string.Empty;
            promotion.Name = Name;
            promotion.Reduction = reduction;
            promotion.RoleID = roleID;
            // New promotions start with Status "N" and with DateClosed at Default.DefaultDate. The
            // close actions below change these to "C" and the current time.
            promotion.Status = "N";
            promotion.Tag = "";
            promotion.Type = type;
            promotion.SaleType = shopType;
            promotion.DateClosed = Default.DefaultDate;
            IPromotionService promotionService = new PromotionService();
            int savedRows = promotionService.Add(promotion);
            #endregion 促销活动的赋值结束

            #region 存储促销活动
            if (savedRows > 0)
            {
                return Content("ok");

            }
            else
            {
                return Content("no");
            }
            #endregion 存储促销活动
        }


        /// <summary>
        /// 全部商品全店铺添加促销活动
        /// </summary>
        /// <returns></returns>
        private ActionResult AddPromotion_AllProduct()
        {
            #region 促销活动的值

            //促销活动开始时间
            DateTime dateStart = Convert.ToDateTime(Request["DateStart"]);

            //促销活动结束时间
            DateTime dateEnd = Convert.ToDateTime(Request["DateEnd"]);

            //销售渠道店铺代号
            string shopTypeCode = Request["shopTypeCode"];
            if (shopTypeCode == "全网店铺") shopTypeCode = string.Empty;

            //折扣
            decimal discount = 0.00m;

            //减价
            decimal reduction =0.00m;

            //根据折扣类型，赋值优惠类型
            string type = string.Empty;
            string cuxiaoCheck = Request["cuxiaoCheck"];
            if (cuxiaoCheck == "Discount")
            {
                // The form's Discount value is kept on the header here, because no items are
                // created for a whole-store promotion.
                discount = Convert.ToDecimal(Request["Discount"]);
                type = "C";
            }
            if (cuxiaoCheck == "Reduction")
            {
                reduction = Convert.ToDecimal(Request["Reduction"]);
                IProductService productService = new ProductService();
                // Refuses the reduction if any product's SalesPrice is at or below it. For
                // example, a reduction of 50 is refused when some product costs 50, since that
                // price would fall to zero. The check runs before anything is saved.
                Product model = productService.Find(p => p.SalesPrice <= reduction);
                if (model != null)
                {
                    return Content("ReductionPrice over SalePrice");
                }
                type = "D";
            }

            //所属功能角色  用户或导购
            int roleID = 0;

            //级别类型ID，如果页面下拉的是 所有会员等级，则会员等级类型ID的值为0
            int gradeTypeID = 0;
            // int.Parse throws when shopType is missing or not a number.
            int shopType = int.Parse(Request["shopType"]);
            if (Request["gradeTypeID"] == "所有会员等级")
            {
                gradeTypeID = 0;
            }
            else
            {
                gradeTypeID = Convert.ToInt32(Request["gradeTypeID"]);
            }

              Promotion promotion = new Promotion();
            string Name = Request["PromotionName"];

            #endregion 促销活动的赋值结束

            #region 存储促销活动

       

            promotion.ChannelCode = shopTypeCode;
            promotion.CreatedBy = string.Empty;
            promotion.DateCreated = DateTime.Now;
            promotion.DateEnd = dateEnd;
            promotion.DateModified = DateTime.Now;
            promotion.DateStart = dateStart;
            promotion.Discount = discount;
            promotion.GradeID = gradeTypeID;
            promotion.ItemScope = "A";
            promotion.MessageID = 0;
            promotion.ModifiedBy = string.Empty;
            promotion.Name = Name;
            promotion.Reduction = reduction;
            promotion.RoleID = roleID;
            promotion.Status = "N";
            promotion.Tag = "";
            promotion.Type = type;
            promotion.SaleType = shopType;

            promotion.DateClosed = Default.DefaultDate;
            IPromotionService promotionService = new PromotionService();
            int savedRows = promotionService.Add(promotion);

            #endregion 存储促销活动
            // The message is attached only when the header was saved, since it needs the
            // promotion's ID.
            if (savedRows > 0)
            {
                if (Request["messCheckbox"] == "messCheckbox")
                {
                    AddPromotion_AllProduct_Message(promotion);
                }
                return Content("ok");

            }
            else
            {
                return Content("no");
            }



        }
        /// <summary>
        /// 商品全局的消息群发
        /// </summary>
        /// <param name="promotion">当前的推广活动</param>
        /// <returns></returns>
        private int AddPromotion_AllProduct_Message(Promotion promotion)
        {
            #region 短信添加
            // Builds a group message from the Tag and messContent fields and passes it, with the
            // promotion ID, to AddAndMofifyPromotion. It returns 1 when that call reports a
            // positive count, otherwise -1. promotion.ID must already hold the saved promotion's
            // key.
            string title = Request["Tag"];
            string messContent = Request["messContent"];

            // The promotion ID is padded with zeros to six digits after a leading "P". For
            // example, ID 42 gives "P000042". With an ID of six or more digits, zeroCount is zero or
            // negative, the loop adds nothing and the ID is used as it is.
            string idText = promotion.ID.ToString();
            int zeroCount = 6 - idText.Length;
            string zeros = string.Empty;
            for (int i = 0; i < zeroCount; i++)
            {
                zeros = zeros + "0";
            }
            string messageCode = "P" + zeros + idText;
            string massSendType = "C";//群发
            // The sender IP is taken from the current request.
            string sendUserIP = Request.UserHostAddress;
            MetaData.Customer.Model.Message message = new MetaData.Customer.Model.Message()
            {
                Code = messageCode,
                Content = messContent,
                CreateDate = DateTime.Now,
                ModifyDate = DateTime.Now,
                SendUserIP = sendUserIP,
                Source = 0,
                Title = title,
                Type = massSendType
            };

            #endregion

            IMessageService messageService = new MessageService();

            if(messageService.AddAndMofifyPromotion(message, promotion.ID)>0)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }
        #endregion

        /// <summary>
        /// 删除单个未开始的促销活动
        /// </summary>
        /// <returns></returns>
        [System.Web.Mvc.HttpPost]
        public ActionResult DeletePromotionSingle()
        {
            // A missing PromotionID converts to 0, and a value that is not a number throws.
            int PromotionID = Convert.ToInt32(Request["PromotionID"]);

            IPromotionService promotionService = new PromotionService();
            // Only a promotion that has not started can be deleted; a running or ended promotion,
            // or an unknown ID, all give "NoDeleting".
            Promotion model = promotionService.Find(p => p.ID == PromotionID && p.DateStart > DateTime.Now);
            if (model == null)
            {
                return Content("NoDeleting");
            }
            int removedRows = promotionService.Remove(model);
            if (removedRows > 0)
            {
                return Content("ok");
            }
            else
            {
                return Content("no");
            }
            
        }

        /// <summary>
        /// 关闭多个促销活动。
        /// </summary>
        /// <returns></returns>
        [System.Web.Mvc.HttpPost]
        public ActionResult ClosePromotions()
        {
            //如果参数为空的话，则直接返回，页面提示为“error”;
            if (string.IsNullOrEmpty(Request["IDs"]))
            {
                return Content("error");
            }
            // Each comma-separated entry must be an integer: int.Parse throws on an empty entry,
            // such as the last one in "3,5,".
            string[] arr = Request["IDs"].Split(',');
            List<int> ids = new List<int>();
            for (int i = 0; i < arr.Length; i++)
            {
                ids.Add(int.Parse(arr[i]));
            }
            IPromotionService promotionService = new PromotionService();

            List<Promotion> promotionModels = new List<Promotion>();
            for (int i=0;i<ids.Count;i++)
            {
                // Every listed promotion is marked closed regardless of its dates or current
                // status, unlike ClosePromotionSingle. All changes are sent together in one
                // ModifyPromotions call.
                Promotion promotionModel = promotionService.GetPromotion(ids[i]);
                
                promotionModel.Status = "C";
                promotionModel.DateClosed = DateTime.Now;
                promotionModels.Add(promotionModel);
            }

            // "ok" is returned when at least one row changed.
            int modifiedRows = promotionService.ModifyPromotions(promotionModels);
            if (modifiedRows > 0)
            {
                return Content("ok");
            }
            else
            {
                return Content("error");
            }
        }

        [System.Web.Mvc.HttpPost]
        public ActionResult ClosePromotionSingle()
        {
            int promotionID = Convert.ToInt32(Request["promotionID"]);
            // jsonObj starts as "ok" and is returned unchanged both after a close and when no
            // promotion has the given ID.
            string jsonObj = "ok";

            IPromotionService promotionService = new PromotionService();
            Promotion promotionModel = promotionService.Find(x => x.ID == promotionID);
            if (promotionModel != null)
            {
                // A promotion that is already closed ("C") is reported rather than closed again.
                if (promotionModel.Status == "C")
                {
                    jsonObj = "already close";
                    return Content(jsonObj);
                }
                else if (promotionModel.DateEnd <= DateTime.Now|| promotionModel.DateStart > DateTime.Now)
                {
                    jsonObj = "can not close";
                    return Content(jsonObj);
                }
                // Only a running promotion reaches this point: DateStart is at or before now and
                // DateEnd is after now, so one that ends at this exact moment already counts as
                // finished.
                promotionModel.Status = "C";
                promotionModel.DateClosed = DateTime.Now;
                
                promotionService.Modify(promotionModel);//修改成功
            }
            return Content(jsonObj);
           
        }
        //选择销售渠道类型，从而动态的改变下一个下拉列表“具体店铺”的相关信息
        public ActionResult ShopTypeChangeing()
        {
            // shopType 0, or a missing field that Convert.ToInt32 turns into 0, gives "error".
            int typeCode = Convert.ToInt32(Request["shopType"]);

            if (typeCode == 0)
            {
                return Content("error");
            }

            IShopService shopService = new ShopService();

                List<Opened> listOpened = shopService.GetShopsByShopType(typeCode);//渠道类型对应的店铺列表

                if (listOpened != null)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (Opened one in listOpened)
                    {
                        // Each shop becomes one option, with the value taken from Code and the
                        // text from Title. For example, Code S01 and Title Store give <option
                        // value=S01>Store</option>.
                        sb.Append("<option value=" + one.Code + ">" + one.Title + "</option>");
                    }

                    return Content(sb.ToString());
                }

                return Content("error");
        }

        /// <summary>
        /// 根据店铺代号获取会员等级下拉选项
        /// </summary>
        /// <returns></returns>
        [System.Web.Mvc.HttpPost]
        public ActionResult TypeCodeChangeing()
        {
            // Returns the member-grade options for one shop code as HTML option tags, or "error"
            // when the code is empty or matches no shop.
            var channelCode = Request["typeCode"];
            if (string.IsNullOrEmpty(channelCode))
            {
                return Content("error");
            }
            
            //待写入option里的内容
            StringBuilder sb = new StringBuilder();
            // "All" returns an empty reply, meaning no grade options for all shops; this is
            // distinct from "error".
            if (channelCode == "All")
            {
                return Content(sb.ToString());
            }

            IShopService shopService = new ShopService();
            Opened opened = shopService.GetShopByFind(u => u.Code == channelCode);
            if (opened != null)
            {
                IGradeService gradeService = new GradeService();
                // Only grades whose ChannelCode equals the found shop's Code are listed.
                IQueryable<Grade> gradeTypeS = gradeService.Filter(g => g.ChannelCode == opened.Code);
                foreach (Grade gradetype in gradeTypeS)
                {
                    sb.Append("<option value=" + gradetype.ID + ">" + gradetype.Name + "</option>");
                }
                return Content(sb.ToString());
            }
            
            return Content("error");
        }

        public ActionResult SelectBy()
        {
            // Always answers with empty content.
            return Content("");
        }

        #region 优惠券的发放
        /// <summary>
        /// 让页面进行下一步操作时不刷新，通过下拉方式得到相应的值。
        /// </summary>
        public void GetCoupon()
        {
            // Only the shop with code "C001" is offered as the shop type, while every grade of
            // every channel goes into GradeTypes.
            OpenedService openedService = new OpenedService();

            List<Opened> openeds=new List<Opened>(){openedService.GetOpenedByCode("C001") };
            ViewData["ShopType"] = openeds;
              IGradeService gradeService = new GradeService();
              List<Grade> grades = gradeService.GetAll().ToList();
              ViewData["GradeTypes"] = grades;
        }

        /// <summary>
        /// 添加优惠券
        /// </summary>
        /// <returns></returns>
        [System.Web.Mvc.HttpPost]
        public ActionResult AddCoupon(FormCollection formCollection)
        {
            // Issues coupons of a fixed Amount, valid from DateStart to DateFinish. With user
            // "member" they go to customers picked by ID; with user "grade" they go to customers
            // chosen by sale type, shop and grade.
            CustomerRepository cusRepository = new CustomerRepository();
            CustomerCouponRepository cusCouponRepository = new CustomerCouponRepository();
            DateTime dateStart = Convert.ToDateTime(Request["DateStart"]);
            DateTime dateEnd = Convert.ToDateTime(Request["DateFinish"]);
            int Amount = Convert.ToInt32(Request["Amount"]);
            string user = Request["user"];

            if (user == "member")
            {
                string customerID = Request["CustomerID"];
                // Only customers whose Status is 0 get a coupon. If none of the listed IDs
                // qualify, "on IsLock" comes back and nothing is saved.
                string[] ids = customerID.Split(',');
                List<int> listIds = new List<int>();
                foreach (string one in ids)
                {
                    int cusId = Convert.ToInt32(one);
                    var cus = cusRepository.Find(x=>x.ID==cusId);
                    if (cus.Status == 0)
                    {
                        listIds.Add(cus.ID);
                    }
                }
                if (listIds.Count == 0) return Content("on IsLock");
                for (int i=0;i<listIds.Count;i++)
                {
                    int cusId = listIds[i];
                    // Each customer gets a separate Coupon limited to one use (TotalCount 1,
                    // UsedCount 0). RoleID holds the customer ID, and the grade, channel and sale
                    // type are copied from the customer record.
                    var cusItem = cusRepository.Find(x => x.ID == cusId);
                    MetaData.Customer.Model.Coupon newCoupon = new MetaData.Customer.Model.Coupon()
                                                      {
                                                          RoleID = cusId,
                                                          Amount = Amount,
                                                          CreatedBy = GetCurrentUser().UserCode,
                                                          DateCreated = DateTime.Now,
                                                          DateModified = DateTime.Now,
                                                          GradeID = cusItem.LevelID,
                                                          ChannelCode = cusItem.Source,
                                                          Status =  "N",
                                                          ModifiedBy = GetCurrentUser().UserCode,
                                                          MessageID=1,
                                                          DateExpired = dateEnd,
                                                          DateStart = dateStart,
                                                          TotalCount = 1,
                                                          SaleType=cusItem.Type,
                                                          UsedCount=0

                                                      };

                    promotionService.AddCoupon(newCoupon);
                    // The link row reads newCoupon.ID only after promotionService.AddCoupon has
                    // run, so the coupon must be added first. Its CouponCode is a new upper-case
                    // GUID, and it copies the coupon's creator, dates and status.
                    CustomerCoupon customerCoupon = new CustomerCoupon()
                    {
                        CouponCode = System.Guid.NewGuid().ToString().ToUpper(),
                        CouponID = newCoupon.ID,
                        CreatedBy = newCoupon.CreatedBy,
                        CustomerID = cusId,
                        DateCreated = newCoupon.DateCreated,
                        DateModified = newCoupon.DateModified,
                        Status = newCoupon.Status,
                        ModifiedBy = newCoupon.ModifiedBy
                    };
                    cusCouponRepository.Add(customerCoupon);
                    // Changes are saved inside the loop, once per customer, rather than once at
                    // the end.
                    cusCouponRepository.SaveChanges();
                }

                return Content("ok");
            }
            else
            {
                if (user == "grade")
                {
                    int shopType = int.Parse(Request["shopType"]);
                    string typeCode = Request["shopTypeCode"];
                    int gradeId = Convert.ToInt32(Request["gradeTypeID"]);
                    // All customers are loaded into memory and then filtered with LINQ to Objects
                    // in the branches below.
                    var customers = cusRepository.Get().ToList();
                    //只除外黑名单，不区分会员和非会员
                    if (shopType == 0)
                    {
                        // Sale type 0 sends every loaded customer to AddCouponAndCustomerCoupon
                        // with an empty channel, grade 0 and sale type 0.
                        return Content(AddCouponAndCustomerCoupon(string.Empty, 0, 0, dateStart, dateEnd, Amount, customers));
                    }
                    //只除外黑名单，获取会员数据
                    if (shopType == 1)
                    {
                        //指定会员和指定店铺为null的时候
                        if (typeCode == "全网店铺")
                        {
                            // For the all-shops choice, every customer of Type 1 is included,
                            // whatever their shop or grade.
                            var cusTemp1 = customers.Where(x => x.Type == 1).ToList();

                            return Content(AddCouponAndCustomerCoupon(string.Empty, 0, shopType, dateStart, dateEnd, Amount, cusTemp1));

                        }

                        //指定会员和指定店铺不为null的时候
                        var cusTemp2 = customers.Where(x => x.Type == 1 && x.Source == typeCode && gradeId == 0).ToList();
                        // With grade 0, every type-1 customer whose Source equals the chosen shop
                        // code is included. Otherwise the next filter also requires LevelID to
                        // equal the chosen grade.
                        if (gradeId == 0) //AllGrade
                        {
                            return Content(AddCouponAndCustomerCoupon(typeCode, 0, shopType, dateStart, dateEnd, Amount, cusTemp2));
                        }

                        //获取已经指定的会员等级
                        var cusTemp3 = customers.Where(x => x.Type == 1 && x.Source == typeCode && x.LevelID == gradeId).ToList();

                        return Content(AddCouponAndCustomerCoupon(typeCode, gradeId, shopType, dateStart, dateEnd, Amount, cusTemp3));

                    }
                    // Sale type 7 follows the same three cases as type 1, filtering on Type 7
                    // instead.
                    if (shopType == 7)
                    {
                        if (typeCode == "全网店铺")
                        {
                            var cusTemp1 = customers.Where(x => x.Type == 7).ToList();
                            return Content(AddCouponAndCustomerCoupon(string.Empty, 0, shopType, dateStart, dateEnd, Amount, cusTemp1));
                        }
                        var cusTemp2 = customers.Where(x => x.Type == 7 && x.Source == typeCode && gradeId == 0).ToList();
                        if (gradeId == 0)
                        {
                            return Content(AddCouponAndCustomerCoupon(typeCode, 0, shopType, dateStart, dateEnd, Amount, cusTemp2));
                        }
                        var cusTemp3 = customers.Where(x => x.Type == 7 && x.Source == typeCode && x.LevelID == gradeId).ToList();

                        return Content(AddCouponAndCustomerCoupon(typeCode, gradeId, shopType, dateStart, dateEnd, Amount, cusTemp3));

                    }

                }
                else if (user == "")
                {
                    return Content("not select");
                }

            }

            // Reached for sale types other than 0, 1 and 7, and for user values other than
            // "member", "grade" and the empty string.
            return Content("no");
        }
        #endregion
    }
}

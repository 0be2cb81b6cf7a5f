/*
 * Exercises the promotion and coupon actions of PromotionController against database rows seeded
 * by the constructor. The constructor logs in as admin, then inserts two products, their channel
 * listings, three members, five promotions and one promotion item. Each test calls actions through
 * the harness's Invoke and checks the text answer, view data, JSON or rows read back through
 * Repository. Run returns an action's text answer, Page demands a full view from a GET, and
 * Promotion reloads one row by ID. Dates are seeded relative to the current time, so running,
 * expired and not started come out the same whenever the tests run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using MIDENIA.App.BMC.UI.Controllers;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.Web.Mvc;
using MIDENIA.MetaData.Customer.Model;
using MIDENIA.MetaData.Customer.Report;
using MIDENIA.MetaData.Customer.View;
using V5ESB.Utilities;
using Xunit;

namespace MIDENIA.App.BMC.UI.Tests
{
    public class PromotionTests : Harness
    {
        /// <summary>
        /// These are ten days either side of now. Promotion 1 (Past to Future) is therefore
        /// running, promotion 2 (Past to Past) has ended and promotion 4 (Future to Future) has not
        /// started. As static readonly fields they are taken once, when the type is first used.
        /// </summary>
        private static readonly DateTime Past = DateTime.Now.AddDays(-10), Future = DateTime.Now.AddDays(10);

        /// <summary>
        /// Products 1 (price 10, in C001 and C002) and 2 (price 100, in C001); members 1 (direct, grade 1), 2 (direct,
        /// grade 1, frozen) and 3 (distributor) of C001; promotions 1 (running discount in C001, direct), 2 (expired, all
        /// shops, distribution), 3 (closed, sale type 0), 4 (not started, C002) and 5 (a running reduction).
        /// </summary>
        public PromotionTests()
        {
            // Logs in as admin before anything else, so every action invoked in these tests runs
            // as that user.
            Invoke(new LoginController(), "ProcessUserLogin", "UserName=admin&UserPwd=123456");
            // Past and Future fill @p0 and @p1. Promotion 3 is the only one with Status 'C' and
            // promotion 5 the only one of Type 'D'. Promotion 2's empty ChannelCode is the
            // all-shops case, and customer 3 is the only one with Type 7, which the shopType=7
            // lookup in the coupon test returns.
            Database.Execute("INSERT INTO V5ESB_Product_Product (ID, Name, OuterCode, SalesPrice) VALUES (1, '茶杯', 'T-1', 10), (2, '茶壶', 'T-2', 100);"
                + "INSERT INTO V5ESB_Product_ItemInChannel (ProductID, ChannelCode) VALUES (1, 'C001'), (1, 'C002'), (2, 'C001');"
                + "INSERT INTO V5ESB_Customer_Customer (ID, Source, Account, Status, LevelID, Type) VALUES "
                + "(1, 'C001', 'zhang', 0, 1, 1), (2, 'C001', 'li', 1, 1, 1), (3, 'C001', 'wang', 0, 2, 7);"
                + "INSERT INTO V5ESB_Customer_Promotion (ID, Name, Type, ItemScope, ChannelCode, SaleType, Status, DateStart, DateEnd) VALUES "
                + "(1, 'A', 'C', 'P', 'C001', 1, 'N', @p0, @p1), (2, 'B', 'C', 'P', '', 7, 'N', @p0, @p0), (3, 'C', 'C', 'A', 'C001', 0, 'C', @p0, @p1),"
                + "(4, 'D', 'C', 'P', 'C002', 1, 'N', @p1, @p1), (5, 'E', 'D', 'P', 'C001', 1, 'N', @p0, @p1);"
                + "INSERT INTO V5ESB_Customer_PromotionItem (PromotionID, ProductID, OriginalPrice, Discount, CurrentPrice) VALUES (1, 1, 10, 8, 8);",
                Past, Future);
        }

        /// <summary>
        /// Invokes the action with form-encoded values using the harness's default method, and
        /// returns the answer as text. Actions called this way reply with short status strings such
        /// as "ok" or "error", or with HTML and JSON fragments.
        /// </summary>
        private string Run(string action, string values = "")
        {
            return Text(Invoke(new PromotionController(), action, values));
        }

        /// <summary>
        /// Issues the action as a GET and fails the test unless it yields a ViewResult, handing
        /// back its ViewData so the test can check keys.
        /// </summary>
        private ViewDataDictionary Page(string action, string values)
        {
            return Assert.IsType<ViewResult>(Invoke(new PromotionController(), action, values, "GET")).ViewData;
        }

        /// <summary>
        /// Reads the row afresh through a new Repository, so asserts see what the actions wrote.
        /// After a delete it returns null, which the delete test checks.
        /// </summary>
        private static Promotion Promotion(int id)
        {
            return new Repository<Promotion>().Get(id);
        }

        [Fact]
        public void PromotionListCountsItsTypeAndTheGridPagesByChannelAndTab()
        {
            // With type=C the first five counts cover only the four type C promotions (1 to 4):
            // one each running, expired, closed and not started. Straight and Subunderwriting also
            // take in type D promotion 5. Three promotions (1, 4 and 5) have SaleType 1 and two (2
            // with 7, 3 with 0) do not, giving 3 and 2.
            var data = Page("PromotionList", "appCode=PLATFORM&type=C");
            Assert.Equal(new object[] { 4, 1, 1, 1, 1, 3, 2 }, new[] { "promotionCount", "promotioningCount", "PromotionDatePast",
                "promotionClosedCount", "promotionNotStart", "Straight", "Subunderwriting" }.Select(k => data[k]));

            // Group q1 for shop C001 gives promotions 3, 2 and 1 in descending ID order. Promotion
            // 4 belongs to C002 and 5 is type D, while promotion 2, whose ChannelCode is empty, is
            // listed with the C001 ones.
            var grid = Assert.IsType<PartialViewResult>(Invoke(new PromotionController(), "GetShowPromotionView", "CurrentPageIndex=1&openedCode=C001&type=C&Groups=q1"));
            Assert.Equal(new[] { 3, 2, 1 }, ((PagedList<PromotionReport>)grid.Model).DataSource.Select(p => p.ID));
            // The comma-separated groups q3,d3 together narrow the platform-wide list to promotion
            // 3 alone.
            grid = Assert.IsType<PartialViewResult>(Invoke(new PromotionController(), "GetShowPromotionView", "CurrentPageIndex=1&openedCode=PLATFORM&type=C&Groups=q3,d3"));
            Assert.Equal(new[] { 3 }, ((PagedList<PromotionReport>)grid.Model).DataSource.Select(p => p.ID));

            // The expected string fixes both the values and the property order of the serialized
            // JSON summary for condition q2.
            var counts = Assert.IsType<JsonResult>(Invoke(new PromotionController(), "GetChangingCount", "condiction=q2"));
            Assert.Equal("{\"count\":4,\"raise\":2,\"fall\":0,\"raiseSale\":1,\"fallSale\":1}", counts.Data.ToJson());
        }

        [Fact]
        public void PromotionsAreCreatedWithTheirProductsAndSmsTemplate()
        {
            // The padded name " A " still counts as a repeat of seeded promotion A.
            Assert.Equal("repeat", Run("checkPromotionNameRepeat", "promotionName= A "));
            // This header is shared by every add call below: dates far ahead, shop type 1 in C001,
            // and the grade text that is saved as GradeID 0.
            const string header = "DateStart=2099-01-01&DateEnd=2099-12-31&shopType=1&shopTypeCode=C001&gradeTypeID=所有会员等级";
            // Discount data is a list of productID_discount pairs, applied as tenths of the price.
            // Product 1 at 8 goes from 10 to 8, and product 2 at 9.5 goes from 100 to 95.
            Assert.Equal("ok", Run("AddPromotion", header + "&PromotionName=八折&ItemScope=P&cuxiaoCheck=Discount&sendDiscountDatas=1_8,2_9.5"
                + "&messCheckbox=messCheckbox&Tag=上新&messContent=八折了"));
            Promotion discount = new Repository<Promotion>().Find(p => p.Name == "八折");
            Assert.Equal(new object[] { "C", "P", "C001", 0 }, new object[] { discount.Type, discount.ItemScope, discount.ChannelCode, discount.GradeID });
            var items = new Repository<PromotionItem>().Filter(i => i.PromotionID == discount.ID).OrderBy(i => i.ProductID);
            Assert.Equal(new[] { 8m, 95m }, items.Select(i => i.CurrentPrice));
            // Ticking messCheckbox also saves an SMS template. Its Code is "P00000" followed by
            // the new promotion's ID, its Title comes from Tag and its Content from messContent.
            Message message = new Repository<Message>().Get(discount.MessageID);
            Assert.Equal(new[] { "P00000" + discount.ID, "上新", "八折了" }, new[] { message.Code, message.Title, message.Content });

            // The reduction pair 2_30 takes 30 off product 2's price of 100, so the saved item is
            // priced 70.
            Assert.Equal("ok", Run("AddPromotion", header + "&PromotionName=减价&ItemScope=P&cuxiaoCheck=Reduction&sendReductDatas=2_30"));
            Assert.Equal(70m, new Repository<PromotionItem>().Find(i => i.ProductID == 2 && i.Reduction == 30).CurrentPrice);

            // An all-item reduction of 10 in shop C001, where product 1 sells at 10, is rejected
            // with this message.
            Assert.Equal("ReductionPrice over SalePrice", Run("AddPromotion", header + "&PromotionName=整单&ItemScope=A&cuxiaoCheck=Reduction&Reduction=10"));
            // Swapping C001 for the all-shops text saves the promotion with an empty ChannelCode
            // and Type D. Because messCheckbox is not sent, no template is saved and MessageID
            // stays 0.
            Assert.Equal("ok", Run("AddPromotion", header.Replace("C001", "全网店铺") + "&PromotionName=整单&ItemScope=A&cuxiaoCheck=Reduction&Reduction=5"));
            Promotion whole = new Repository<Promotion>().Find(p => p.Name == "整单");
            Assert.Equal(new object[] { "D", "A", "", 5m, 0 }, new object[] { whole.Type, whole.ItemScope, whole.ChannelCode, whole.Reduction, whole.MessageID });
        }

        [Fact]
        public void ProductSearchAnswersRowsRepeatsOrNothingAndTheDropdownsCascade()
        {
            // This shared prefix ends in discountOrReduction=, so each call completes it with the
            // mode followed by the list of already chosen product IDs.
            const string search = "txtSearch=茶&channelCode=1&shop=C001&discountOrReduction=";
            // Both products match the search text in C001, so the discount input marker appears
            // twice, once per row.
            string rows = Run("GetTableList", search + "discount&checkRepeatProductIDs=");
            Assert.Equal(2, rows.Split(new[] { "DiscountNumber" }, StringSplitOptions.None).Length - 1);
            // With product 1 already chosen, the answer still contains product 2's checkbox.
            Assert.Contains("checkbox_2", Run("GetTableList", search + "reduction&checkRepeatProductIDs=1"));
            // A search by outer code T-1 on channel code 2, with no shop given, still finds
            // product 1 and shows reduction inputs.
            Assert.Contains("ReductionNumber", Run("GetTableList", "txtSearch=T-1&channelCode=2&discountOrReduction=reduction&checkRepeatProductIDs="));
            // When the only match is already in the chosen list, the action answers "product
            // repeat" instead of rows.
            Assert.Equal("product repeat", Run("GetTableList", "txtSearch=茶杯&channelCode=1&shop=C001&checkRepeatProductIDs=1"));
            Assert.Equal("no data", Run("GetTableList", "txtSearch=茶壶&channelCode=2&checkRepeatProductIDs="));
            // The search box's prompt text counts as no search and answers "no data".
            Assert.Equal("no data", Run("GetTableList", "txtSearch=请输入商品名称或商家编码"));

            // Shop type 7 lists C001 with its title as the only option, and an unknown type 0
            // answers "error".
            Assert.Equal("<option value=C001>微商城</option>", Run("ShopTypeChangeing", "shopType=7"));
            Assert.Equal("error", Run("ShopTypeChangeing", "shopType=0"));
            // The grade dropdown for C001 lists levels 1 and 2. The code "All" gives empty text,
            // and an unknown code gives "error".
            Assert.Equal("<option value=1>默认等级</option><option value=2>默认等级</option>", Run("TypeCodeChangeing", "typeCode=C001"));
            Assert.Equal("", Run("TypeCodeChangeing", "typeCode=All"));
            Assert.Equal("error", Run("TypeCodeChangeing", "typeCode=C009"));
        }

        [Fact]
        public void DetailShowsThePromotionItsShopAndItemsAndTellsOfDeletedProducts()
        {
            // The detail page puts the promotion, its shop's Opened row and its item reports into
            // view data. The partial view below carries the same promotion in a PromotionPageList
            // model.
            var data = Page("PromotionDetail", "PromotionID=1");
            Assert.Equal("A", ((Promotion)data["promotion"]).Name);
            Assert.Equal("微商城", ((MetaData.Market.Model.Opened)data["opened"]).Title);
            Assert.Equal("茶杯", ((List<PromotionItemReport>)data["promotionItemReports"]).Single().Name);
            var detail = (PromotionPageList)Assert.IsType<PartialViewResult>(Invoke(new PromotionController(), "GetPromotionDetail", "promotionID=1")).Model;
            Assert.Equal(new object[] { "A", "C001", 8m }, new object[] { detail.Promotion.Name, detail.Opened.Code, detail.PromotionItemList.Single().CurrentPrice });

            // The check answers "ok" until a product in the promotion is flagged IsDel, and after
            // that the message below. Promotion 3 has no items, so it still answers "ok", and a
            // missing PromotionID answers "error".
            Assert.Equal("ok", Run("CheckProductIsDelete", "PromotionID=1"));
            Database.Execute("UPDATE V5ESB_Product_Product SET IsDel = 1 WHERE ID = 1");
            Assert.Equal("prouct is Delete", Run("CheckProductIsDelete", "PromotionID=1"));
            Assert.Equal("ok", Run("CheckProductIsDelete", "PromotionID=3"));
            Assert.Equal("error", Run("CheckProductIsDelete"));
        }

        [Fact]
        public void EditingIsGatedAndReplacesHeaderItemsAndSmsTemplate()
        {
            // Only a promotion that has not started can be edited. Running, expired and closed
            // promotions each get their own refusal text.
            Assert.Equal("ok", Run("CheckCanEdit", "PromotionID=4"));
            Assert.Equal("活动正在进行中，不可编辑", Run("CheckCanEdit", "PromotionID=1"));
            Assert.Equal("活动已过期，不可编辑", Run("CheckCanEdit", "PromotionID=2"));
            Assert.Equal("活动已作废，不可编辑", Run("CheckCanEdit", "PromotionID=3"));
            // Gives promotion 4 an existing template 7, so the message steps below first rewrite
            // it and then remove it.
            Database.Execute("INSERT INTO V5ESB_Customer_Message (ID, Title, Content) VALUES (7, '旧', '旧短信'); UPDATE V5ESB_Customer_Promotion SET MessageID = 7 WHERE ID = 4");

            const string header = "DateStart=2099-02-01&DateEnd=2099-03-01&shopType=7&shopTypeCode=C001&gradeTypeID=2&PromotionName=改名&cuxiaoCheck=Discount";
            // An edit goes through separate actions keyed by promotionID: the header first, then
            // the items, then the message.
            Assert.Equal("ok", Run("PromotionEdit_BatchProduct", "promotionID=4&" + header));
            // These discount pairs replace the items: 1_5 gives 10 × 5 / 10 = 5, and 2_9 gives 100
            // × 9 / 10 = 90.
            Assert.Equal("ok", Run("PromotionEdit_DiscountNoQuery", "promotionID=4&sendDiscountDatasMain=1_5,2_9"));
            Assert.Equal("ok", Run("PromotionEdit_Message", "promotionID=4&messageID=7&messCheckbox=messCheckbox&Tag=新&messContent=新短信"));
            // The edit page reloads the saved promotion. shopType 7 was stored as SaleType 7 and
            // gradeTypeID 2 as GradeID 2.
            var data = Page("PromotionEdit", "PromotionID=4&type=C");
            Assert.Equal(new object[] { "改名", 7, 2, new DateTime(2099, 2, 1) }, new object[] { Promotion(4).Name, Promotion(4).SaleType, Promotion(4).GradeID, Promotion(4).DateStart });
            Assert.Equal(new[] { 5m, 90m }, ((List<PromotionItemReport>)data["promotionItemReports"]).OrderBy(i => i.ProductID).Select(i => i.CurrentPrice));
            Assert.Equal("新短信", ((Message)data["message"]).Content);

            // A reduction edit replaces both discount items with a single one, priced 100 − 30 =
            // 70.
            Assert.Equal("ok", Run("PromotionEdit_ReductionHasQuery", "promotionID=4&sendReductDatasMain=2_30"));
            Assert.Equal(70m, new Repository<PromotionItem>().Filter(i => i.PromotionID == 4).Single().CurrentPrice);
            // Just as on add, an all-item reduction of 10 in C001 is refused.
            Assert.Equal("ReductionPrice over SalePrice", Run("PromotionEdit_AllProduct", "promotionID=4&" + header.Replace("Discount", "Reduction") + "&Reduction=10"));
            // Sending the message step without messCheckbox deletes template 7.
            Assert.Equal("ok", Run("PromotionEdit_Message", "promotionID=4&messageID=7"));
            Assert.Null(new Repository<Message>().Get(7));
        }

        [Fact]
        public void AFailedItemEditKeepsThePromotionsItems()
        {
            // With no discount data the edit answers "error", and duplicate product pairs make the
            // reduction edit throw. In both cases promotion 1 keeps its single item at price 8.
            Assert.Equal("error", Run("PromotionEdit_DiscountNoQuery", "promotionID=1"));
            Assert.ThrowsAny<Exception>(() => Run("PromotionEdit_ReductionNoQuery", "promotionID=1&sendReductDatasMain=1_2,1_3"));
            Assert.Equal(8m, new Repository<PromotionItem>().Filter(i => i.PromotionID == 1).Single().CurrentPrice);
        }

        [Fact]
        public void OnlyUnstartedPromotionsAreDeletedAndOnlyRunningOnesClosed()
        {
            // The running promotion 1 cannot be deleted, while promotion 4, which has not started,
            // can.
            Assert.Equal("NoDeleting", Run("DeletePromotionSingle", "PromotionID=1"));
            Assert.Equal("ok", Run("DeletePromotionSingle", "PromotionID=4"));
            Assert.Null(Promotion(4));

            // Closing answers differently for an already closed, an expired and a running
            // promotion, and only the running one ends with Status C.
            Assert.Equal("already close", Run("ClosePromotionSingle", "promotionID=3"));
            Assert.Equal("can not close", Run("ClosePromotionSingle", "promotionID=2"));
            Assert.Equal("ok", Run("ClosePromotionSingle", "promotionID=1"));
            Assert.Equal("C", Promotion(1).Status);
            // The batch close takes a comma list and also closes expired promotion 2, which the
            // single close refused. An empty list answers "error".
            Assert.Equal("ok", Run("ClosePromotions", "IDs=2,5"));
            Assert.Equal(new[] { "C", "C" }, new[] { Promotion(2).Status, Promotion(5).Status });
            Assert.Equal("error", Run("ClosePromotions", "IDs="));
        }

        [Fact]
        public void APromotionAddedAfterTheNewestIsDeletedShowsOnlyItsOwnItems()
        {
            const string header = "DateStart=2099-01-01&DateEnd=2099-12-31&shopType=1&shopTypeCode=C001&gradeTypeID=所有会员等级&ItemScope=P&cuxiaoCheck=Discount";
            // Adds one promotion and deletes it, then adds another. The new promotion's detail
            // must list only product 2, so items of the deleted promotion must not show under it.
            Assert.Equal("ok", Run("AddPromotion", header + "&PromotionName=旧&sendDiscountDatas=1_8"));
            Assert.Equal("ok", Run("DeletePromotionSingle", "PromotionID=" + new Repository<Promotion>().Find(p => p.Name == "旧").ID));
            Assert.Equal("ok", Run("AddPromotion", header + "&PromotionName=新&sendDiscountDatas=2_9"));
            var data = Page("PromotionDetail", "PromotionID=" + new Repository<Promotion>().Find(p => p.Name == "新").ID);
            Assert.Equal("茶壶", ((List<PromotionItemReport>)data["promotionItemReports"]).Single().Name);
        }

        [Fact]
        public void CouponsAreIssuedToMembersOrGradesListedAndVoided()
        {
            // Coupon fields shared by each issue call: an amount of 20, valid until the end of
            // 2099.
            const string coupon = "DateStart=2014-01-01&DateFinish=2099-12-31&Amount=20&";
            // Customer 2 is frozen (Status 1), so issuing to it alone answers "on IsLock". Issuing
            // to the list 1,2 succeeds.
            Assert.Equal("on IsLock", Run("AddCoupon", coupon + "user=member&CustomerID=2"));
            Assert.Equal("ok", Run("AddCoupon", coupon + "user=member&CustomerID=1,2"));
            // Issuing by grade works for grade 1 of C001 under shop type 1, while shop type 7 is
            // refused. An empty user choice answers "not select".
            Assert.Equal("ok", Run("AddCoupon", coupon + "user=grade&shopType=1&shopTypeCode=C001&gradeTypeID=1"));
            Assert.Equal("Not StraightPin", Run("AddCoupon", coupon + "user=grade&shopType=7&shopTypeCode=C001&gradeTypeID=1"));
            Assert.Equal("not select", Run("AddCoupon", coupon + "user="));
            // Both successful issues saved coupons in C001, and customer 1 holds two coupon rows,
            // one from each issue.
            var coupons = new Repository<Coupon>().GetAll().OrderBy(c => c.ID).ToList();
            Assert.Equal(new object[] { 1, 1, "C001", "C001" }, new object[] { coupons[0].RoleID, coupons[1].TotalCount, coupons[0].ChannelCode, coupons[1].ChannelCode });
            Assert.Equal(2, new Repository<CustomerCoupon>().Filter(c => c.CustomerID == 1).Count());

            // Voiding coupon 1 answers Code 0 with an empty message.
            Assert.Equal("{\"Code\":\"0\",\"Message\":\"\"}", Run("SetSingleCancel", "ID=1"));
            // After the void, the platform grid counts two coupons: one running, none expired and
            // one voided. It lists them in descending ID order.
            var grid = Assert.IsType<PartialViewResult>(Invoke(new PromotionController(), "GetShowCouponView", "CurrentPageIndex=1&Groups=AppCode-PLATFORM,q2"));
            Assert.Equal(new object[] { 2, 2, 1, 0, 1 }, new[] { "quanBu", "zhiXiao", "tempJXZ", "temoGQ", "temoZF" }.Select(k => grid.ViewData[k]));
            Assert.Equal(new[] { 2, 1 }, ((PagedList<CouponReport>)grid.Model).DataSource.Select(c => c.ID));
            // SetCancel takes a JSON array of IDs. Text that is not JSON answers Code -1, and
            // ["2"] voids the other coupon.
            Assert.Contains("\"Code\":\"-1\"", Run("SetCancel", "srt=not json"));
            Assert.Contains("\"Code\":\"0\"", Run("SetCancel", "srt=[\"2\"]"));
            Assert.True(new Repository<CustomerCoupon>().GetAll().All(c => c.Status == "C"));

            // Shop type 7 returns, as JSON, only customer 3, the single Type 7 member.
            Assert.Equal("[{\"ID\":3,\"Account\":\"wang\",\"Source\":\"C001\",\"Type\":7,\"LevelID\":2,\"Status\":0}]", Run("GetAssociator", "shopType=7"));
            Assert.Contains("\"ID\":2", Run("GetMember", "Name=li"));
        }
    }
}

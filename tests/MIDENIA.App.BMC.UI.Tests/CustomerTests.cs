/*
 * Exercises the member, grade, distributor, withdrawal and distribution-order actions as a
 * logged-in admin against rows the constructor seeds. Tests check text answers, view data and
 * paged models, then read the tables through Repository to confirm what changed. The IDs and
 * amounts below trace back to the seeded rows.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using MIDENIA.App.BMC.UI.Controllers;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.MetaData.Messaging;
using MIDENIA.Framework.Web.Mvc;
using MIDENIA.MetaData.Customer.Model;
using MIDENIA.MetaData.Customer.View;
using MIDENIA.MetaData.Market.Model;
using MIDENIA.MetaData.Order.View;
using Xunit;

namespace MIDENIA.App.BMC.UI.Tests
{
    public class CustomerTests : Harness
    {
        /// <summary>
        /// This is the success body of the JSON-answering actions; failures carry Code "-1", as at
        /// the end of the password test.
        /// </summary>
        private const string Ok = "{\"Code\":\"0\",\"Message\":\"\"}";

        /// <summary>
        /// Members 1 (direct, default grade, two orders), 2 (distributor registered now, shop C004, 100 in cash) and
        /// 3 (distributor, shop C005); both shops wait for audit; distribution orders 1, 3, 4 and withdrawals 1-2.
        /// </summary>
        public CustomerTests()
        {
            Invoke(new LoginController(), "ProcessUserLogin", "UserName=admin&UserPwd=123456");
            // @p0 takes DateTime.Now, the last argument, as member 2's RegDate. Order 2 has no
            // distributor, so orders 1, 3 and 4 are the distribution orders. The two 60
            // withdrawals against a balance of 100 cannot both be paid.
            Database.Execute("INSERT INTO V5ESB_Customer_Customer (ID, Source, Account, Type, LevelID, RegDate) VALUES "
                + "(1, 'C001', 'zhang', 1, 1, '2014-01-01 00:00:00'), (2, 'C001', 'li', 7, 0, @p0), (3, 'C002', 'wang', 7, 0, '2014-03-01 00:00:00');"
                + "INSERT INTO V5ESB_Market_Opened (Code, Title, TypeID, AuditStatus) VALUES ('C004', '李的微店', 2, 1), ('C005', '王的微店', 2, 1);"
                + "INSERT INTO V5ESB_Customer_CustomerByProductLine VALUES (2, 'C004'), (3, 'C005');"
                + "INSERT INTO V5ESB_Order_Order (ID, OrderNumber, Source, CustomerID, DrpCustomerID, Amount) VALUES "
                + "(1, 'N1001', 'C001', 1, 2, 50), (2, 'N1002', 'C001', 2, 0, 30), (3, 'N1003', 'C001', 1, 3, 80), (4, 'N1004', 'C001', 2, 2, 20);"
                + "INSERT INTO V5ESB_Customer_CustomerCashAccount (CustomerID, Amount) VALUES (2, 100);"
                + "INSERT INTO V5ESB_Customer_CustomerCashFlow (ID, CustomerID, Amount, Status) VALUES (1, 2, 60, 0), (2, 2, 60, 0);", DateTime.Now);
        }

        private string Run(Controller controller, string action, string values = "")
        {
            return Text(Invoke(controller, action, values));
        }

        private string Manage(string action, string values = "")
        {
            return Run(new CustomerManageController(), action, values);
        }

        private PartialViewResult Partial(string action, string values)
        {
            return Assert.IsType<PartialViewResult>(Invoke(new CustomerManageController(), action, values, "GET"));
        }

        [Fact]
        public void GradesAreAddedOnceEditedAndDeletedButDefaultGradesStay()
        {
            var customer = new CustomerController();
            const string gold = "shopType=1&shopTypeCode=C001&GradeName=金卡&ConsumeAmount=500&ConsumeTimes=5&DiscountRate=90&customerGrade=0";
            Assert.Equal("ok", Run(customer, "AddGrade", gold));
            // Adding the same grade again is a duplicate, but the same name under shopType 7 is
            // accepted, so duplicates are judged per shop type.
            Assert.Equal("repeat", Run(new CustomerController(), "AddGrade", gold));
            Assert.Equal("ok", Run(new CustomerController(), "AddGrade", gold.Replace("shopType=1", "shopType=7")));
            // This request has no shopTypeCode, amount, times or rate, and it is refused with "no
            // meet".
            Assert.Equal("no meet", Run(new CustomerController(), "AddGrade", "shopType=1&GradeName=银卡&customerGrade=0"));
            // IDs 1 and 2 exist beforehand (the defaults kept at the end), so the grades added
            // here are 3 (shopType 1) and 4 (shopType 7).
            Assert.Equal(2, Assert.IsType<ViewResult>(Invoke(new CustomerController(), "GradeList", "appCode=C001", "GET")).ViewData["GradeCount"]);

            Assert.Equal(90, ((Grade)Assert.IsType<JsonResult>(Invoke(new CustomerController(), "GetGradeInfo", "gradeID=3")).Data).DiscountRate);
            // Renaming grade 3 to 默认等级, the name grade 1 holds, is refused as "edit repeat".
            Assert.Equal("edit repeat", Run(new CustomerController(), "EditGrade", "GradeID=3&shopType=1&shopTypeCode=C001&GradeName=默认等级&customerGrade=0"));
            Assert.Equal("ok", Run(new CustomerController(), "EditGrade", "GradeID=1&shopType=1&shopTypeCode=C001&GradeName=改名&DiscountRate=80&customerGrade=1"));
            Grade grade = new Repository<Grade>().Get(1);
            // Grade 1 is a default grade: the edit changed its rate to 80, but it kept its name.
            Assert.Equal(new object[] { "默认等级", 80 }, new object[] { grade.Name, grade.DiscountRate });

            Assert.Equal("is default", Run(new CustomerController(), "DeleteSingle", "GradeID=1"));
            Assert.Equal("ok", Run(new CustomerController(), "DeleteSingle", "GradeID=4"));
            // A mixed list deletes the ordinary grade 3 and reports the default it kept; a list of
            // defaults only is refused.
            Assert.Equal("del ok but have default garde", Run(new CustomerController(), "DeleteGrades", "IDs=3,1"));
            Assert.Equal("default garde can not del", Run(new CustomerController(), "DeleteGrades", "IDs=1,2"));
            var list = (PagedList<Grade>)Assert.IsType<PartialViewResult>(Invoke(new CustomerController(), "GetGradeView")).Model;
            Assert.Equal(new[] { 1, 2 }, list.DataSource.Select(g => g.ID).OrderBy(i => i));

            Assert.Equal("<option value=C001>微商城</option>", Run(new CustomerController(), "ShopTypeChangeing", "saleType=7"));
            Assert.Equal("error", Run(new CustomerController(), "ShopTypeChangeing", "saleType=3"));
            // An unknown saleType gives "error", and this saleType and channel pair gives empty
            // text.
            Assert.Equal("", Run(new CustomerController(), "GetShopTypeCode", "saleType=1&ChannelCode=C002"));
        }

        [Fact]
        public void MemberListsArePagedAndCountedByKindGradeAndChannel()
        {
            PartialViewResult all = Partial("PageSelected", "currentPageIndex=1&Groups=q1,d0,AppCode-PLATFORM");
            // The page lists members by ID descending (3, 2, 1), not by RegDate, which would put
            // member 2 first.
            Assert.Equal(new object[] { 3, 1, 1 }, new[] { all.ViewData["QuanBu"], all.ViewData["dj"], all.ViewData["zc"] });
            Assert.Equal(new[] { 3, 2, 1 }, ((PagedList<CustomerReport>)all.Model).DataSource.Select(c => c.ID));

            PartialViewResult direct = Partial("GetCustomerStraight", "currentPageIndex=1&Groups=q2,d0,AppCode-C001");
            Assert.Equal(1, direct.ViewData["ZhiXiao"]);
            CustomerReport zhang = ((PagedList<CustomerReport>)direct.Model).DataSource.Single();
            // Member 1 has orders 1 and 3, so 2 purchases totalling 50 + 80 = 130, under grade 1's
            // name.
            Assert.Equal(new object[] { "默认等级", 2, 130m }, new object[] { zhang.GradeName, zhang.ConsumeTimes, zhang.ConsumeAmount });

            // Where is passed as an SQL condition. It drops li, and the FenXiao count follows it,
            // leaving 1.
            PartialViewResult distributors = Partial("GetSubunderwriting", "currentPageIndex=1&Groups=q3,d3,AppCode-PLATFORM&Where=Account <> 'li'");
            Assert.Equal(new object[] { 1, 1 }, new[] { distributors.ViewData["FenXiao"], distributors.ViewData["zc"] });
            Assert.Equal("wang", ((PagedList<CustomerReport>)distributors.Model).DataSource.Single().Account);

            Assert.Equal("zhang", ((CustomerReport)Assert.IsType<ViewResult>(Invoke(new CustomerManageController(), "Membership", "ID=1", "GET")).ViewData["ID"]).Account);
            // Member 2 bought orders 2 and 4, hence frequency 2; an unknown ID gives an empty
            // object.
            Assert.Contains("\"ConsumptionFrequency\":2", Manage("GetMembership", "id=2"));
            Assert.Equal("{}", Manage("GetMembership", "id=9"));
        }

        [Fact]
        public void PasswordsAreResetOrSetAndMembersFrozenAndUnfrozen()
        {
            Assert.Equal(Ok, Manage("ReSetPassword", "srt=[\"1\",\"2\"]"));
            Assert.Equal(Ok, Manage("SetCustomerPassWord", "ids=[\"3\"]&inputPassword=abc"));
            // Both reset members get the same stored hash, and member 3 gets the hash of the
            // password it was given.
            Assert.Equal(new[] { "E10ADC3949BA59ABBE56E057F20F883E", "E10ADC3949BA59ABBE56E057F20F883E", "900150983CD24FB0D6963F7D28E17F72" },
                new Repository<Customer>().GetAll().OrderBy(c => c.ID).Select(c => c.Password));

            // Status 1 freezes members 1 and 2, and the call returns their count as "2".
            // isFrozenOrNormal=0 then sets member 2 back to 0, and an unknown ID gives "no".
            Assert.Equal("2", Manage("GetFreezeNumberOrSolveFreeze", "srt=[\"1\",\"2\"]&status=1"));
            Assert.Equal("ok", Manage("isFrozenOrNormal", "srt=[\"2\"]&isFrozenOrNormal=0"));
            Assert.Equal("no", Manage("isFrozenOrNormal", "srt=[\"9\"]&isFrozenOrNormal=0"));
            Assert.Equal(new[] { 1, 0, 0 }, new Repository<Customer>().GetAll().OrderBy(c => c.ID).Select(c => c.Status));
            // A srt that is not a JSON array gives a body with Code "-1".
            Assert.StartsWith("{\"Code\":\"-1\"", Manage("GetFreezeNumberOrSolveFreeze", "srt=bad&status=1"));
        }

        [Fact]
        public void DistributorsWaitForAuditUntilApprovedOrRejected()
        {
            PartialViewResult pending = Partial("GetDistributorsPenList", "pageIndex=1&pageSize=1&searchName=&auditStat=1");
            // With page size 1, the page holds one of the two pending shops (member 3's), while
            // QianBu still counts both.
            Assert.Equal(new object[] { "PendingAudit", 2, 3 }, new[] { pending.ViewName, pending.ViewData["QianBu"],
                ((PagedList<CustomerDistributionReport>)pending.Model).DataSource.Single().ID });
            // With no matches, the paged model's DataSource is null rather than empty.
            Assert.Null(((PagedList<CustomerDistributionReport>)Partial("GetDistributorsPenList", "pageIndex=1&pageSize=15&auditStat=0").Model).DataSource);

            Assert.Equal(Ok, Manage("SetExamine", "srt=[\"2\"]"));
            Assert.Equal(Ok, Manage("SetReject", "srt=[\"3\"]"));
            var approved = (PagedList<CustomerDistributionReport>)Partial("GetDistributorsList", "pageIndex=1&pageSize=15&searchName=李").Model;
            Assert.Equal("C004", approved.DataSource.Single().Code);
            // Rejecting member 3 sets its shop C005 to AuditStatus 2. SetAuditStatus below takes
            // shop codes, not member IDs, and returns it to 0.
            Assert.Equal(2, new Repository<Opened>().Find(o => o.Code == "C005").AuditStatus);

            Assert.Equal(0, Assert.IsType<ViewResult>(Invoke(new CustomerManageController(), "DistributorsPendingAudit", "", "GET")).ViewData["IsOpen"]);
            Assert.Equal("ok", Manage("SetAuditStatus", "CustomerIDsStr=[\"C005\"]"));
            Assert.Equal(0, new Repository<Opened>().Find(o => o.Code == "C005").AuditStatus);
            // An empty code list gets the load-failure message instead of "ok".
            Assert.Equal("加载数据失败", Manage("SetAuditStatus", "CustomerIDsStr=[]"));

            string view = Manage("GetCustomerDistributionView", "ID=2");
            Assert.Contains("\"ShopName\":\"李的微店\"", view);
            Assert.Contains("\"customerCashAccount\":[{\"ID\":1,\"CustomerID\":2,\"Amount\":100.0}]", view);
        }

        [Fact]
        public void WithdrawalsArePaidFromTheCashAccountOnceAndTheirRulesSaved()
        {
            // searchName is an SQL condition here. Both withdrawals match, and page 1 of size 1
            // holds ID 2, the higher one.
            var list = (PagedList<CustomerCashFlow>)Partial("GetWithdrawalList", "CurrentPageIndex=1&PageSize=1&searchName=Status = 0").Model;
            Assert.Equal(new[] { 2, 2 }, new[] { list.TotalRecords, list.DataSource.Single().ID });

            Assert.Equal("OK", Manage("ModifyCashFlowsStatus", "Srt=[\"1\"]&isNoOrYes=yes"));
            Assert.Equal("repeat", Manage("ModifyCashFlowsStatus", "Srt=[\"1\"]&isNoOrYes=no"));
            // Paying withdrawal 1 (60) leaves 100 - 60 = 40, so withdrawal 2 (60) is refused as
            // over the balance. A withdrawal already handled answers "repeat", whatever isNoOrYes
            // says.
            Assert.Equal("提现金额超过账户余额", Manage("ModifyCashFlowsStatus", "Srt=[\"2\"]&isNoOrYes=yes"));
            Assert.Equal("OK", Manage("ModifyCashFlowsStatus", "Srt=[\"2\"]&isNoOrYes=no"));
            CustomerCashFlow paid = new Repository<CustomerCashFlow>().Get(1);
            // The paid withdrawal has Status 1 and the admin's name. The one turned down with "no"
            // has Status 2 and leaves the balance at 40.
            Assert.Equal(new object[] { 1, "admin", 2 }, new object[] { paid.Status, paid.AdminName, new Repository<CustomerCashFlow>().Get(2).Status });
            Assert.Equal(40m, new Repository<CustomerCashAccount>().GetAll().Single().Amount);

            Assert.Equal("ok", Manage("EditSetCommission", "MinaAmountCash=50&IntTimes=3&Day="));
            var rule = (SetCommission)Assert.IsType<ViewResult>(Invoke(new CustomerManageController(), "ShowWithdrawalList", "", "GET")).ViewData["SetCommission"];
            // An empty Day is stored as null.
            Assert.Equal(new object[] { 50m, 3, null }, new object[] { rule.MinaAmountCash, rule.IntTimes, rule.Day });

            Session["User"] = null;
            var refused = Assert.IsType<JsonResult>(Invoke(new CustomerManageController(), "ModifyCashFlowsStatus", "Srt=[\"2\"]&isNoOrYes=yes", ajax: true));
            // With no user in the session, an ajax call gets JsonResponse.Unauthorized as its JSON
            // data.
            Assert.Same(JsonResponse.Unauthorized, refused.Data);
        }

        [Fact]
        public void AWithdrawalRefusedBeforeAPaidOneIsReported()
        {
            Database.Execute("INSERT INTO V5ESB_Customer_CustomerCashFlow (ID, CustomerID, Amount, Status) VALUES (3, 2, 200, 0)");
            // Withdrawal 3 (200) exceeds the balance of 100 and stays at Status 0, yet withdrawal
            // 1 after it is still paid, leaving 40. The answer reports the refusal.
            Assert.Equal("提现金额超过账户余额", Manage("ModifyCashFlowsStatus", "Srt=[\"3\",\"1\"]&isNoOrYes=yes"));
            Assert.Equal(new object[] { 0, 1, 40m }, new object[] { new Repository<CustomerCashFlow>().Get(3).Status, new Repository<CustomerCashFlow>().Get(1).Status, new Repository<CustomerCashAccount>().GetAll().Single().Amount });
        }

        [Fact]
        public void DistributionOrdersArePagedWithTheirShopsAndDistributorsAndCommented()
        {
            var page = (PagedList<OrderView>)Partial("GetTallupList", "CurrentPageIndex=2&PageSize=2&searchName=").Model;
            // Orders 1, 3 and 4 have a distributor. With 2 per page, page 2 holds one order,
            // N1001, whose distributor is li (member 2).
            Assert.Equal(3, page.TotalRecords);
            OrderView order = page.DataSource.Single();
            Assert.Equal(new object[] { "N1001", "微商城", "li" }, new object[] { order.Order.OrderNumber, order.ShopName, order.DrpCustomerName });

            Assert.Equal("ok", Manage("ModifyComment", "Srt=[\"1\",\"3\"]&Comment=包邮"));
            Assert.Equal("no", Manage("ModifyComment", "Srt=[\"9\"]&Comment=x"));
            // Only orders 1 and 3 get the comment; an unknown order ID answers "no" and changes
            // nothing.
            Assert.Equal(new[] { "包邮", null, "包邮", null }, new Repository<MIDENIA.MetaData.Order.Model.Order>().GetAll().OrderBy(o => o.ID).Select(o => o.Comment));
        }

        [Fact]
        public void LookupsListMembersShopsOrderNumbersAndCashAccounts()
        {
            // Member accounts come first, then 全网分销, then the shops' titles. The order-number
            // lookup likewise lists order numbers before accounts.
            Assert.Equal("[\"zhang\",\"li\",\"wang\",\"全网分销\",\"李的微店\",\"王的微店\"]", Manage("GetAllCustomerAndShopName"));
            Assert.Equal("[\"N1001\",\"N1002\",\"N1003\",\"N1004\",\"zhang\",\"li\",\"wang\"]", Manage("GetOrderNumberAndCustomerAccount"));
            Assert.Equal("[{\"ID\":1,\"CustomerID\":2,\"Amount\":100.0}]", Manage("GetCustomerCashAccount"));
        }

        [Fact]
        public void DistributionSalesAreSortedAndPagedAsAsked()
        {
            PartialViewResult sales = Partial("ShowDistriSaleList", "PageIndex=1&PageCount=15&Search=&SortName=SalesAmount&Direction=asc");
            // Sales per distributor: li has orders 1 and 4 (50 + 20 = 70) and wang has order 3
            // (80), so ascending by SalesAmount gives 70, then 80.
            Assert.Equal(new[] { 70m, 80m }, ((PagedList<DistributionSalesReport>)sales.Model).DataSource.Select(s => s.SalesAmount));
            sales = Partial("ShowDistriSaleList", "PageIndex=2&PageCount=1&Search=&SortName=OrderCount&Direction=desc");
            // Sorted by OrderCount descending (li 2, wang 1) at one per page, page 2 is row 2 of 2
            // and holds wang.
            Assert.Equal(new object[] { 2, 2, 2 }, new[] { sales.ViewData["total"], sales.ViewData["RowStart"], sales.ViewData["RowEnd"] });
            Assert.Equal("wang", ((PagedList<DistributionSalesReport>)sales.Model).DataSource.Single().Account);
            Assert.Equal("li", ((PagedList<DistributionSalesReport>)Partial("ShowDistriSaleList", "PageIndex=1&PageCount=15&Search=微店").Model).DataSource.Last().Account);
        }
    }
}

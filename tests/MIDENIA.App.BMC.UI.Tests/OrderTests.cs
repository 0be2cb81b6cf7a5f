/*
 * Tests the order list, order jobs and order settings controllers against the per-test database.
 * Two local HTTP servers start once for the whole class: a WeChat API server that records the
 * requests it receives in the Kept file, and a middle-platform server with its own state file.
 * Each test instance logs in as admin first, so actions find a session user, and then points the
 * WeiXinApiUrl and MiddlePlatformUrl settings at those servers. Orders are inserted with raw SQL
 * through AddOrder, and results are checked through repositories or as exact JSON and text.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Web.Mvc;
using MIDENIA.App.BMC.UI.Controllers;
using MIDENIA.Excel;
using MIDENIA.Excel.SheetModel;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.Logging;
using MIDENIA.Framework.Web.Mvc;
using MIDENIA.MetaData.Order.Model;
using MIDENIA.MetaData.Order.View;
using MIDENIA.Service.Order.Repositories;
using NPOI.HSSF.UserModel;
using Xunit;

namespace MIDENIA.App.BMC.UI.Tests
{
    /// <summary>
    /// The order jobs, against the middle-platform stand-in (its trades.json) and the WeChat API stand-in started here.
    /// </summary>
    public class OrderTests : Harness
    {
        /// <summary>
        /// The success answer that the JSON actions return, compared as an exact string.
        /// </summary>
        private const string Ok = "{\"Code\":\"0\",\"Message\":\"\"}";
        /// <summary>
        /// File handed to the WeChat server; BatchSend's test reads the requests that server
        /// received from it, one per line.
        /// </summary>
        private static readonly string Kept = Path.Combine(Path.GetTempPath(), "weixin-kept-" + Guid.NewGuid().ToString("N") + ".json");
        /// <summary>
        /// Static initializers run in text order before the static constructor body, so both URLs
        /// exist by the time the servers are started.
        /// </summary>
        private static readonly string WeiXin = FreeUrl();
        private static readonly string Middle = FreeUrl();

        static OrderTests()
        {
            WeiXinApi.Program.Start(WeiXin, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "followers.json"), Kept);
            string state = Path.Combine(Path.GetTempPath(), "middleplatform-" + Guid.NewGuid().ToString("N") + ".json");
            // Main runs on a background thread, which does not keep the test process alive; the
            // sleep gives both servers half a second to start listening.
            new Thread(() => MiddlePlatform.Program.Main(new[] { Middle, state })) { IsBackground = true }.Start();
            Thread.Sleep(500);
        }

        public OrderTests()
        {
            // The base constructor has already made the fresh database. Logging in puts admin in
            // the session, and together with GetLogger it makes the first use of the database and
            // the logger happen before the settings below change, as SetAppSetting requires.
            Invoke(new LoginController(), "ProcessUserLogin", "UserName=admin&UserPwd=123456");
            LoggingFactory.GetLogger();
            NameValueCollection settings = ConfigurationManager.AppSettings;
            // This is the same read-only switch that SetAppSetting uses; the URLs point the
            // program at this class's servers.
            typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(settings, false, null);
            settings["WeiXinApiUrl"] = WeiXin;
            settings["MiddlePlatformUrl"] = Middle;
        }

        private static string FreeUrl()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return "http://127.0.0.1:" + port + "/";
        }

        /// <summary>
        /// An order (ID from 1 in order of adding) with its invoice; days is how long ago it was placed.
        /// </summary>
        private static void AddOrder(string number, int status, string appCode = "C001", int days = 0, bool drp = false, string payment = "Alipay", int customerID = 0)
        {
            // For AddOrder("A1", 2): Code is "TA1" (|| joins strings in the SQL), and Source and
            // AppCode are both "C001" from @p1. Amount is 100, PaymentStatusID is 2 because only
            // status 1 maps to 1, and DateCreated is now minus days. Each order also gets one
            // invoice with a fixed receiver and one product line of 2 at 50.
            Database.Execute("INSERT INTO V5ESB_Order_Order (OrderNumber, Source, AppCode, Code, CustomerID, IsDRP, Amount, Payment, PaymentStatusID, StatusID, ExpressName, DateCreated) "
                + "VALUES (@p0, @p1, @p1, 'T' || @p0, @p2, @p3, 100, @p4, @p5, @p6, '顺丰速运', @p7)", number, appCode, customerID, drp, payment, status == 1 ? 1 : 2, status, DateTime.Now.AddDays(-days));
            Database.Execute("INSERT INTO V5ESB_Order_Invoice (OrderNumber, OrderCode, Code, ReceivingName, ReceivingMobilePhone, ReceivingAddress) VALUES (@p0, @p0, 'F1', '张三', '138', '深圳')", number);
            Database.Execute("INSERT INTO V5ESB_Order_OrderProduct (OrderNumber, ProductName, OuterCode, Price, Quantity) VALUES (@p0, '衬衫', 'SH-1', 50, 2)", number);
        }

        private string Run(string action, string values = "", Controller controller = null)
        {
            ActionResult result = Invoke(controller ?? new OrderFormController(), action, values);
            // An action that returns EmptyResult reads as ""; any other result must be a
            // ContentResult, or Text fails the test.
            return result is EmptyResult ? "" : Text(result);
        }

        private static MIDENIA.MetaData.Order.Model.Order Order(string number)
        {
            return new OrderRepository().Find(o => o.OrderNumber == number);
        }

        [Fact]
        public void GridCountsEachTabAndPagesAndDetailGivesOrderCustomerAndLog()
        {
            AddOrder("A1", 2);
            AddOrder("A2", 3, days: 40, drp: true);
            AddOrder("A3", 1, "C002", customerID: 7);
            // Customer 7 placed A3, so that customer's detail shows one purchase; customer 8 has
            // no row and answers "no".
            Database.Execute("INSERT INTO V5ESB_Customer_Customer (ID, Source) VALUES (7, 'C002')");
            // The expected counts follow the nine ViewData keys in order. With AppCode-C001, only
            // A1 and A2 are counted because A3 is C002, and the page lists A2 before A1 with the
            // invoice's receiver filled in.
            var page = (PartialViewResult)Invoke(new OrderFormController(), "OrderTableList", "orderPageIndex=1&Where=Amount > 0&Groups=AppCode-C001,X1,Y0", "GET");
            var counts = new[] { "tempQuanBu", "tempZhiXiao", "FenXiao", "tempDFH", "tempYFH", "tempDDFK", "tempToday", "tempThisMonth", "tempAMonthAgo" }.Select(k => page.ViewData[k]);
            Assert.Equal(new object[] { 2, 1, 1, 1, 1, 0, 1, 1, 1 }, counts);
            var list = (PagedList<OrderReport>)page.Model;
            Assert.Equal("2|A2,A1|张三", list.TotalRecords + "|" + string.Join(",", list.DataSource.Select(o => o.OrderNumber)) + "|" + list.DataSource[0].ReceivingName);
            // For PLATFORM, the all-orders count covers all three orders, while the page lists A1
            // alone.
            page = (PartialViewResult)Invoke(new OrderFormController(), "DistributorList", "orderPageIndex=1&Groups=AppCode-PLATFORM,X2,Y1", "GET");
            Assert.Equal(3, page.ViewData["tempQuanBu"]);
            Assert.Equal("A1", ((PagedList<OrderReport>)page.Model).DataSource.Single().OrderNumber);

            Assert.Contains("\"OrderNumber\":\"A3\"", Run("GetOrdelView", "id=3"));
            Assert.Contains("\"ConsumeTimes\":1", Run("GetOrderCustomer", "id=7"));
            Assert.Equal("no", Run("GetOrderCustomer", "id=8"));
            Assert.Equal("no", Run("GetOrderLog", "orderNumber=A1"));
            Run("ChangeRemark", "multiOrderIdStr=[\"1\"]&remark=加急");
            // The log answers "no" until ChangeRemark writes an entry for the order.
            Assert.Equal("修改备注：加急", (string)LitJson.JsonMapper.ToObject(Run("GetOrderLog", "orderNumber=A1"))[0]["Content"]);
        }

        [Fact]
        public void TaobaoOrdersAreDownloadedThroughTheMiddlePlatformAndExpiredShopsNamed()
        {
            // With no shop rows at all, the download is refused.
            Assert.Equal("{\"Code\":\"-1\",\"Message\":\"没有授权有效的淘宝店铺\"}", Run("StartDownloadOrder"));
            const string shop = "INSERT INTO V5ESB_Market_Shop (ChannelCode, Title, Account, Session, ExpiresIn, CreateData, IsDel) VALUES (@p0, @p1, @p2, 's', @p3, @p4, 0)";
            Database.Execute(shop, "C002", "我的店", "myshop", 86400, DateTime.Now);
            // The second shop, created a day back with ExpiresIn 60, counts as expired and is
            // named by IsOutOfDate; the first, created now with 86400, is not.
            Database.Execute(shop, "C003", "过期店", "old", 60, DateTime.Now.AddDays(-1));
            Assert.Equal("过期店", Run("IsOutOfDate"));

            Assert.Equal(Ok, Run("StartDownloadOrder"));
            // The job has already finished at the first status call. It has saved three orders
            // from the middle platform, four product lines and the first order's invoice, and the
            // first order belongs to the valid shop's channel C002.
            Assert.Equal("{\"SuccessCount\":3,\"Finished\":true}", Run("GetDownloadOrderStatus"));
            var orders = new OrderRepository().GetAll().ToList();
            Assert.Equal("2014060110001:C002:2:128.00", string.Join(":", orders[0].OrderNumber, orders[0].AppCode, orders[0].StatusID, orders[0].Amount.ToString("0.00")));
            Assert.Equal(new[] { 2, 1, 5 }, orders.Select(o => o.StatusID));
            Assert.Equal(4, new Repository<OrderProduct>().GetAll().Count());
            Assert.Equal("张三", new Repository<Invoice>().Find(i => i.OrderNumber == "2014060110001").ReceivingName);
            Assert.Equal(Ok, Run("ClearDownloadOrder"));
            // After ClearDownloadOrder no job is left, so the status call answers code -1.
            Assert.StartsWith("{\"Code\":\"-1\",\"Message\":\"下载任务", Run("GetDownloadOrderStatus"));

            // A second download updates the orders it already has rather than adding them again.
            Database.Execute("UPDATE V5ESB_Order_Order SET StatusID = 1 WHERE ID = 1");
            Run("StartDownloadOrder");
            Run("GetDownloadOrderStatus");
            // Order 1 was set back to status 1 just above, so status 2 here shows that the
            // downloaded values replaced the local ones.
            Assert.Equal("3|2", new OrderRepository().GetAll().Count() + "|" + Order("2014060110001").StatusID);
        }

        [Fact]
        public void BatchSendShipsOnlyAwaitingOrdersAndSendsWeChatNoticeForWxPay()
        {
            // Gives the WeChat account its credentials and links customer 7 to an OpenID, so a
            // notice for customer 7's order has somewhere to go.
            Database.Execute("UPDATE V5ESB_WeiXin_Warranty SET AppID = 'wx3c9d2a7e51f80b64', AppSecret = '5ec8f278444b5768f76adcab6539afb9'");
            Database.Execute("INSERT INTO V5ESB_WeiXin_UserInfo (WeiXinUserName, CustomerID, WeiXinOpenID) VALUES ('ming', 7, 'oQ8kVt1hLxR3m9dZ0aB7cW2yF5gE')");
            // W1 (WxPay, customer 7) and T1 have status 2; T2 has status 1.
            AddOrder("W1", 2, payment: "WxPay", customerID: 7);
            AddOrder("T1", 2);
            AddOrder("T2", 1);
            string send = "batchSend={\"OrderSendLists\":[{\"OrderNumber\":\"W1\",\"ExpressName\":\"顺丰速运\",\"ExpressNumber\":\"SF1\"},{\"OrderNumber\":\"T1\",\"ExpressName\":\"EMS\",\"ExpressNumber\":\"E1\"}]}";
            Assert.Equal(Ok, Run("BatchSend", send));
            Assert.Equal("3|SF1|3|EMS", Order("W1").StatusID + "|" + Order("W1").ExpressNumber + "|" + Order("T1").StatusID + "|" + Order("T1").ExpressName);
            var notices = File.ReadAllLines(Kept).Where(l => l.Contains("pay/delivernotify")).ToList();
            // Both orders move to status 3 with their express details, but only W1, paid by WxPay,
            // sends a delivery notice to the WeChat server.
            Assert.Single(notices);
            Assert.Contains("\"out_trade_no\":\"W1\"", notices[0]);

            // A batch that holds T2 answers with an empty Code and a message naming T2, and T2
            // keeps status 1.
            Assert.Equal("{\"Code\":\"\",\"Message\":\"订单[T2]不是待发货的订单\"}", Run("BatchSend", send.Replace("W1", "T2")));
            Assert.Equal(1, Order("T2").StatusID);
            // Order ID 2 is T1: its logistics change while its status stays at 3.
            Assert.Equal(Ok, Run("UpdateLogistics", "orderViewStr={\"Order\":{\"ID\":2,\"ExpressName\":\"申通快递\",\"ExpressNumber\":\"S9\"}}"));
            Assert.Equal("申通快递|S9|3", Order("T1").ExpressName + "|" + Order("T1").ExpressNumber + "|" + Order("T1").StatusID);
            // CheckSend ships order ID 3 (T2) only once its status is 2; at status 1 it answers
            // code -1.
            Assert.StartsWith("{\"Code\":\"-1\"", Run("CheckSend", "srt=[\"3\"]&hiddenLogistics=EMS"));
            Database.Execute("UPDATE V5ESB_Order_Order SET StatusID = 2 WHERE ID = 3");
            Assert.Equal(Ok, Run("CheckSend", "srt=[\"3\"]&hiddenLogistics=EMS"));
            Assert.Equal("3|EMS", Order("T2").StatusID + "|" + Order("T2").ExpressName);
            Assert.StartsWith("[{\"ID\":1,\"Name\":\"顺丰速运\"", Run("GetOrderLogistics"));
        }

        [Fact]
        public void BatchEditsDelayReceiveChangeRemarkMarkTagAndDivide()
        {
            AddOrder("A1", 3);
            AddOrder("A2", 2);
            Database.Execute("UPDATE V5ESB_Order_Order SET DateReceiveEnd = '2030-01-01 00:00:00' WHERE ID = 1");
            Assert.Equal(Ok, Run("DelayReceiveTime", "multiOrderIdStr=[\"1\"]&days=3"));
            // Three days are added to the receive deadline, so 2030-01-01 becomes 2030-01-04.
            Assert.Equal(new DateTime(2030, 1, 4), Order("A1").DateReceiveEnd);
            // A batch that includes A2, which has status 2, is refused with A2 named.
            Assert.StartsWith("{\"Code\":\"-1\",\"Message\":\"订单[A2]不是已发货的订单", Run("DelayReceiveTime", "multiOrderIdStr=[\"1\",\"2\"]&days=3"));

            Assert.Equal(Ok, Run("ChangeRemark", "multiOrderIdStr=[\"1\",\"2\"]&remark=改地址"));
            Assert.Equal("改地址|改地址", Order("A1").Remark + "|" + Order("A2").Remark);
            // Each entry has the form "orderID-tagID", so "2-5" gives order 2 the tag 5.
            Run("ModifyOrderTagId", "multiOrderIdStr=[\"2-5\"]");
            Assert.Equal(5, Order("A2").TagID);
            Assert.Equal(Ok, Run("GetDivide", "divide=[\"2\"]&appCode=C002"));
            // Dividing moves the order's AppCode to C002 while Source stays C001; an unknown
            // channel is refused by name.
            Assert.Equal("C002|C001", Order("A2").AppCode + "|" + Order("A2").Source);
            Assert.Equal("{\"Code\":\"-1\",\"Message\":\"渠道[C009]不存在\"}", Run("GetDivide", "divide=[\"2\"]&appCode=C009"));
        }

        [Fact]
        public void ChangePriceRecordsTheChangeAndAddsOrTakesFromTheAmount()
        {
            AddOrder("A1", 1);
            Assert.Equal("ok", Run("ChangePrice", "price=-10.5&changepriceremark=优惠&ordernumber=A1"));
            Assert.Equal("ok", Run("ChangePrice", "price=3&ordernumber=A1"));
            // 100 - 10.5 + 3 = 92.5. A negative price is saved as Type 1 with its absolute value,
            // a positive price as Type 0, and a missing price answers "error".
            Assert.Equal(92.5m, Order("A1").Amount);
            var prices = new Repository<OrderPrice>().GetAll().ToList();
            Assert.Equal("1|10.5|优惠,0|3|", string.Join(",", prices.Select(p => p.Type + "|" + p.Price + "|" + p.Remark)));
            Assert.Equal("error", Run("ChangePrice", "ordernumber=A1"));
        }

        [Fact]
        public void ExportWritesAnXlsWithTheChosenOrdersAndTheirProducts()
        {
            AddOrder("A1", 2);
            AddOrder("A2", 2);
            // Only the order named in multiOrderNo is exported; ToBytes gives the .xls bytes,
            // which NPOI's HSSFWorkbook reads back.
            var result = Assert.IsType<ExcelResult<ExportOrderView, ExportOrderProduct>>(Invoke(new OrderFormController(), "ExportOrder", "multiOrderNo=A2", "GET"));
            var workbook = new HSSFWorkbook(new MemoryStream(result.ToBytes()));
            Assert.Equal("订单编号|A2|微商城|张三", string.Join("|", workbook.GetSheetAt(0).GetRow(0).GetCell(0), workbook.GetSheetAt(0).GetRow(1).GetCell(0),
                workbook.GetSheetAt(0).GetRow(1).GetCell(1), workbook.GetSheetAt(0).GetRow(1).GetCell(3)));
            // LastRowNum is zero-based, so 1 means the header row plus A2's row; the second sheet
            // holds A2's product line with quantity 2.
            Assert.Equal(1, workbook.GetSheetAt(0).LastRowNum);
            Assert.Equal("A2|衬衫|2", string.Join("|", workbook.GetSheetAt(1).GetRow(1).GetCell(0), workbook.GetSheetAt(1).GetRow(1).GetCell(1), workbook.GetSheetAt(1).GetRow(1).GetCell(4)));
        }

        [Fact]
        public void WaybillIsDrawnFromTheCompanysTemplateAndPrintedOrdersAreMarked()
        {
            AddOrder("A1", 2);
            AddOrder("A2", 1);
            // The default sender address, whose company name appears on the waybill.
            Database.Execute("INSERT INTO V5ESB_Delivery_LogisticsAddress (CompanyName, Address, Tel, Zip, IsDefault) VALUES ('ACME', '科技园', '0755', '518000', 1)");
            var preview = Assert.IsType<ViewResult>(Invoke(new OrderFormController(), "PrintPreview", "expressIDs=1,2", "GET"));
            Assert.Equal("1,2", preview.ViewData["expressIDs"]);
            string html = Run("ExpressPrintTemplate", "id=1");
            Assert.StartsWith("<div style='position: relative;width:870px;height:480px;", html);
            Assert.Contains(">A1</div>", html);
            Assert.Contains(">ACME</div>", html);
            Assert.Equal("Can Print", Run("ExpressPrintTemplate", "id=1&condition=checkIsCanPrtint"));
            Database.Execute("INSERT INTO V5ESB_Delivery_LogisticsCompany (ID, Name) VALUES (9, '韵达')");
            Database.Execute("UPDATE V5ESB_Order_Order SET ExpressName = '韵达' WHERE ID = 2");
            // A known company without a template answers "no template", an express name with no
            // matching company answers "no company", and a missing id answers "error".
            Assert.Equal("no template", Run("ExpressPrintTemplate", "id=2"));
            Database.Execute("UPDATE V5ESB_Order_Order SET ExpressName = '无名' WHERE ID = 2");
            Assert.Equal("no company", Run("ExpressPrintTemplate", "id=2"));
            Assert.Equal("error", Run("ExpressPrintTemplate"));

            Assert.Equal("ok", Run("ChangeOrderPrintState", "orderIDs=[1]"));
            // Only the listed order is marked, with PrintStatusID 2; A2 stays at 1 and gets the
            // answer "can not print".
            Assert.Equal("2|1", Order("A1").PrintStatusID + "|" + Order("A2").PrintStatusID);
            Assert.Equal("ok", Run("JudgeIsCanPrint", "orderID=1"));
            Assert.Equal("can not print", Run("JudgeIsCanPrint", "orderID=2"));
        }

        [Fact]
        public void WaybillShowsTheReceiversNameAddressAndRemarkAsText()
        {
            AddOrder("A1", 2);
            Database.Execute("INSERT INTO V5ESB_Delivery_LogisticsAddress (CompanyName, Address, Tel, Zip, IsDefault) VALUES ('ACME', '科技园', '0755', '518000', 1)");
            Database.Execute("UPDATE V5ESB_Order_Invoice SET ReceivingName = '<b>张三</b>', ReceivingAddress = '深圳<br>', Remark = '轻放 & 快'");
            string html = Run("ExpressPrintTemplate", "id=1");
            // Markup in the receiver's name, address and remark must come out HTML-encoded inside
            // the waybill's divs.
            Assert.Contains(">&lt;b&gt;张三&lt;/b&gt;</div>", html);
            Assert.Contains(">深圳&lt;br&gt;</div>", html);
            Assert.Contains(">轻放 &amp; 快</div>", html);
        }

        [Fact]
        public void OrderSettingsKeepTagsGroupsConditionValuesAutoCancelAndDownloadSettings()
        {
            var set = new OrderSetController();
            // A tag added without an ID gets ID 1, which the update and delete below refer to.
            Assert.Equal(Ok, Run("TagAddUpdate", "orderTag={\"Name\":\"加急\"}", set));
            Assert.Equal(Ok, Run("TagAddUpdate", "orderTag={\"ID\":1,\"Name\":\"特急\",\"Color\":\"red\"}", new OrderSetController()));
            Assert.Equal("特急|", new OrderTagRepository().Find(t => t.ID == 1).Name + "|" + new OrderTagRepository().Find(t => t.ID == 1).Color);
            Assert.Equal("{\"Code\":\"-1\",\"Message\":\"格式错误\"}", Run("TagAddUpdate", "orderTag={bad", new OrderSetController()));
            Assert.Equal(Ok, Run("TagDelete", "orderTag={\"ID\":1}", new OrderSetController()));
            Assert.Empty(new OrderTagRepository().GetAll());

            // GetGroupAll returns an EmptyResult, which reads as "", when there are no groups.
            Assert.Equal("", Run("GetGroupAll", "", new OrderSetController()));
            Assert.Equal(Ok, Run("AddGroups", "groupView={\"Group\":{\"Name\":\"商品\"},\"GroupValues\":[{\"ConditionTagID\":1,\"ConditionID\":2,\"Value\":\"5\"}]}", new OrderSetController()));
            Assert.Contains("\"total\":1,\"rows\":[{\"ID\":1,\"Name\":\"商品\"", Run("GetGroupAll", "", new OrderSetController()));
            Assert.Equal(Ok, Run("GetGroupValue", "groupViews={\"GroupValues\":[{\"ConditionTagID\":1,\"ConditionID\":2,\"Value\":\"9\"},{\"ConditionTagID\":2,\"ConditionID\":10,\"Value\":\"新疆\"}]}", new OrderSetController()));
            var question = (ViewResult)Invoke(new OrderSetController(), "QuestionOrder", "", "GET");
            // The values from GetGroupValue replace those saved by AddGroups (9 for the same
            // condition pair), and ModifiedBy takes the session user, admin.
            Assert.Equal("9|新疆|admin", ((GroupValue)question.ViewData["commodity2"]).Value + "|" + ((GroupValue)question.ViewData["address"]).Value + "|" + ((GroupValue)question.ViewData["address"]).ModifiedBy);
            Assert.Equal(Ok, Run("GroupDelete", "group={\"Group\":{\"ID\":1}}", new OrderSetController()));
            Assert.Equal("", Run("GetGroupAll", "", new OrderSetController()));

            Run("GetSuspiciousUpdataTrue", "", new OrderSetController());
            // Switches IsAutoCancel on the Suspicious row that is read back here.
            Assert.True(new Repository<Suspicious>().Find(s => true).IsAutoCancel);
            Run("GetSuspiciousUpdataFales", "", new OrderSetController());
            Assert.False(new Repository<Suspicious>().Find(s => true).IsAutoCancel);

            // GetAreaList reads ID from the query string, not the form; the hook stays in place
            // for every later call in this test.
            SetupRequest = request => request.SetupGet(r => r.QueryString).Returns(new NameValueCollection { { "ID", "440000" } });
            Assert.StartsWith("[{\"ID\":440100,\"ParentID\":440000,\"Name\":\"广州市\"}", Run("GetAreaList", "", new OrderSetController()));
            Assert.Equal(Ok, Run("SaveDownloadSetting", "objList=[{\"ChannelCode\":\"C002\",\"IsAuto\":true,\"Interval\":30}]", new OrderSetController()));
            var download = (ViewResult)Invoke(new OrderSetController(), "DownloadSetting", "", "GET");
            // The saved settings come back as JSON in ViewData, now with ID 1.
            Assert.Equal("[{\"ID\":1,\"ChannelCode\":\"C002\",\"IsAuto\":true,\"Interval\":30}]", download.ViewData["currentSetting"]);
        }

        [Fact]
        public void TagsRecordTheUserWhoAddedAndEditedThem()
        {
            Assert.Equal(Ok, Run("TagAddUpdate", "orderTag={\"Name\":\"加急\"}", new OrderSetController()));
            // CreatedBy and ModifiedBy come from the session user; an edit sets ModifiedBy back to
            // admin even after the database row was changed to another name.
            Assert.Equal("admin|admin", new OrderTagRepository().Find(t => t.ID == 1).CreatedBy + "|" + new OrderTagRepository().Find(t => t.ID == 1).ModifiedBy);
            Database.Execute("UPDATE V5ESB_Order_OrderTag SET ModifiedBy = 'li' WHERE ID = 1");
            Assert.Equal(Ok, Run("TagAddUpdate", "orderTag={\"ID\":1,\"Name\":\"特急\"}", new OrderSetController()));
            Assert.Equal("admin", new OrderTagRepository().Find(t => t.ID == 1).ModifiedBy);
        }
    }
}

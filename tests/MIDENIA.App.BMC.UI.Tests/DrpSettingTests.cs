/*
 * Exercises the distribution-store settings controller: store front and logo upload, payment
 * methods, mail servers including a real send, templates, WeChat-pay help and settings, and area
 * lookups. Most values reach actions as form values through Invoke. Actions that read
 * Request.QueryString or Request.Files get them from a mocked request that SetupRequest
 * configures. Page, Upload and TestMessage assign that hook just before their own Invoke, so the
 * hook belongs to the next call only. Results are checked as text, as view data, or by reading
 * rows back through Repository and raw SQL.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using MIDENIA.App.BMC.UI.Controllers;
using MIDENIA.Framework.Data;
using MIDENIA.MetaData.DRP.Model;
using MIDENIA.MetaData.Market.Model;
using Moq;
using Xunit;

namespace MIDENIA.App.BMC.UI.Tests
{
    public class DrpSettingTests : Harness
    {
        public DrpSettingTests()
        {
            // Logs in first so the actions run as the admin user.
            Invoke(new LoginController(), "ProcessUserLogin", "UserName=admin&UserPwd=123456");
        }

        private string Run(string action, string values = "", string method = "POST")
        {
            return Text(Invoke(new DrpSettingController(), action, values, method));
        }

        private ViewDataDictionary Page(string action, string query = "")
        {
            // Besides passing the query as values, the mocked request's QueryString is parsed from
            // it, for action code that reads the query string directly.
            SetupRequest = request => request.SetupGet(r => r.QueryString).Returns(HttpUtility.ParseQueryString(query));
            // IsType demands exactly ViewResult, so a partial view or a redirect fails the test
            // here.
            return Assert.IsType<ViewResult>(Invoke(new DrpSettingController(), action, query, "GET")).ViewData;
        }

        private string Upload(string fileName, int length)
        {
            var file = new Mock<HttpPostedFileBase>();
            file.SetupGet(f => f.FileName).Returns(fileName);
            file.SetupGet(f => f.ContentLength).Returns(length);
            // SaveAs writes a zero-filled file of the given length wherever the action chooses, so
            // a test can check that the file exists. The action's size check sees ContentLength.
            file.Setup(f => f.SaveAs(It.IsAny<string>())).Callback((string path) => File.WriteAllBytes(path, new byte[length]));
            var files = new Mock<HttpFileCollectionBase>();
            files.Setup(f => f[0]).Returns(file.Object);
            SetupRequest = request => request.SetupGet(r => r.Files).Returns(files.Object);
            // Answers with the action's text: the stored file name on success, otherwise an error
            // message.
            return Run("UploadImage", "appCode=C001");
        }

        [Fact]
        public void StoreFrontKeepsTheUploadedLogoNameTitleAndAddress()
        {
            Assert.Equal("微商城", ((Opened)Page("EditDrpShop")["DrpShop"]).Title);
            string logo = Upload("Logo.PNG", 100);
            // The saved logo is expected under the Images/DRP folder of the temp directory.
            Assert.True(File.Exists(Path.Combine(Path.GetTempPath(), "Images/DRP/", logo)));
            // The upload was named .PNG but the stored name ends in lower-case .png.
            Assert.EndsWith(".png", logo);
            Assert.Equal("图片类型只能为gif,png,jpg,jpeg", Upload("logo.bmp", 100));
            // 81921 is one byte over 80 × 1024 = 81920, so this is the smallest size the 80 KB
            // limit rejects.
            Assert.Equal("图片大小不能超过80KB", Upload("logo.jpg", 81921));

            // file_upload carries the newly uploaded name. SiteUrl is sent with surrounding spaces
            // and no trailing slash.
            Assert.Equal("ok", Run("EditShop", "appCode=C001&file_upload=" + logo + "&LogoUrl=old.png&ShopName=我的店&SiteTitle=首页&SiteUrl= http://shop.example/m "));
            var shop = (Opened)Page("EditDrpShop")["DrpShop"];
            Assert.Equal(new[] { logo, "我的店", "首页", "http://shop.example/m/" }, new[] { shop.Icon, shop.Title, shop.SiteTitle, shop.Path });
            Run("EditShop", "appCode=C001&file_upload=&LogoUrl=" + logo + "&ShopName=我的店&SiteTitle=首页&SiteUrl=http://shop.example/");
            // With file_upload empty, the logo posted in LogoUrl is kept.
            Assert.Equal(logo, ((Opened)Page("EditDrpShop")["DrpShop"]).Icon);
        }

        [Fact]
        public void StoreFrontIsSavedWithAnEmptySiteAddress()
        {
            Assert.Equal("ok", Run("EditShop", "appCode=C001&file_upload=&LogoUrl=old.png&ShopName=我的店&SiteTitle=首页&SiteUrl="));
            var shop = (Opened)Page("EditDrpShop")["DrpShop"];
            // An empty site address stays empty; no slash is added to it.
            Assert.Equal(new[] { "我的店", "" }, new[] { shop.Title, shop.Path });
        }

        [Fact]
        public void PaymentMethodsAreAddedOnceReadChangedAndDeleted()
        {
            Assert.Empty((List<Payment>)Page("PaymentList")["PaymentList"]);
            Assert.Equal("ok", Run("AddPayment", "AlipayType=Alipay_Wap&Account=a@example.com&PID=2088&Key=k1"));
            // A second payment of the same AlipayType is refused with an "already exists" message.
            Assert.Equal("该支付方式已存在!", Run("AddPayment", "AlipayType=Alipay_Wap&Account=b&PID=b&Key=b"));
            Assert.Equal("ok", Run("AddPayment", "AlipayType=Alipay_Standard&Account=s@example.com&PID=2089&Key=k2"));
            // Two payments were added but PaymentList shows one, the Wap one; Single fails if that
            // changes.
            Payment wap = ((List<Payment>)Page("PaymentList")["PaymentList"]).Single();
            // Name is the display name of the Wap type, QueryArray is account, PID and key joined
            // by commas, and IsAct is 1.
            Assert.Equal(new object[] { "支付宝(手机端)", "a@example.com,2088,k1", 1 }, new object[] { wap.Name, wap.QueryArray, wap.IsAct });

            var read = Assert.IsType<JsonResult>(Invoke(new DrpSettingController(), "EditPayment", "paymentId=" + wap.ID, "GET"));
            Assert.Equal("Alipay_Wap", ((Payment)read.Data).DllName);
            // The edit posts id and DllName instead of AlipayType and rewrites all three
            // QueryArray parts.
            Assert.Equal("ok", Run("EditPayment", "id=" + wap.ID + "&DllName=Alipay_Wap&Account=c@example.com&PID=3000&Key=k3"));
            Assert.Equal("c@example.com,3000,k3", new Repository<Payment>().Get(wap.ID).QueryArray);

            // The ID list may end in a comma; IDs 1 and 2 are the two payments added above.
            Assert.Equal("ok", Run("DeletePayment", "ids=1,2,"));
            Assert.Empty(new Repository<Payment>().GetAll());
        }

        [Fact]
        public void MailServersAddedInUseChangedDeletedAndTested()
        {
            Assert.Equal("ok", Run("AddEmailConfig", "Smtp=smtp.a&Port=25&Name=甲&LoginID=a@example.com&LoginPass=p"));
            Assert.Equal("ok", Run("AddEmailConfig", "Smtp=smtp.b&Port=587&Name=乙&LoginID=b@example.com&LoginPass=p"));
            var configs = (List<EmailConfig>)Page("EmailConfigList")["EmailConfigList"];
            // Of the two servers just added, the list reports IsUsed 0 for the first and 1 for the
            // second.
            Assert.Equal(new[] { 0, 1 }, configs.Select(c => c.IsUsed));

            var read = Assert.IsType<JsonResult>(Invoke(new DrpSettingController(), "EditEmailConfig", "emailConfigId=" + configs[1].ID, "GET"));
            Assert.Equal(587, ((EmailConfig)read.Data).Port);
            // Edit fields carry an Edit prefix, except ID, RevertEmail and IsUsed.
            Assert.Equal("ok", Run("EditEmailConfig", "ID=" + configs[0].ID + "&EditSmtp=smtp.c&EditPort=465&EditName=丙&EditLoginID=c@example.com&EditLoginPass=q&RevertEmail=r@example.com&IsUsed=0"));
            EmailConfig changed = new Repository<EmailConfig>().Get(configs[0].ID);
            Assert.Equal(new object[] { "smtp.c", 465, "丙", "r@example.com" }, new object[] { changed.Smtp, changed.Port, changed.Name, changed.RevertEmail });

            Assert.Equal("ok", Run("DeleteEmailConfig", "ids=" + configs[0].ID + "," + configs[1].ID));
            Assert.Empty((List<EmailConfig>)Page("EmailConfigList")["EmailConfigList"]);

            // TestMessage sends through Debian's aiosmtpd started here; a port nobody listens on fails.
            int port = FreePort();
            // -u keeps python's output unbuffered so nothing is lost when the process is killed.
            // Without a handler option, the aiosmtpd command line prints each received message to
            // standard output, which is redirected here.
            var mail = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-u -m aiosmtpd -n -l 127.0.0.1:" + port) { UseShellExecute = false, RedirectStandardOutput = true });
            try
            {
                // Polls up to 50 times at 100 ms, about five seconds in all. If the server never
                // comes up the loop simply ends and the send assertion fails.
                for (int i = 0; i < 50 && !Listening(port); i++)
                {
                    Thread.Sleep(100);
                }
                string query = "Smtp=127.0.0.1&LoginID=shop@example.com&LoginPass=p&txtEmail=buyer@example.com&Port=";
                Assert.Equal("发送成功!", TestMessage(query + port));
                Assert.Equal("发送失败!", TestMessage(query + FreePort()));
            }
            finally
            {
                // Killed in finally so the server process does not outlive a failed assertion.
                mail.Kill();
            }
            // Read only after Kill, because ReadToEnd waits for the stream to close.
            string received = mail.StandardOutput.ReadToEnd();
            Assert.Contains("From: shop@example.com", received);
            Assert.Contains("To: buyer@example.com", received);
        }

        private string TestMessage(string query)
        {
            // TestMessage takes its fields from the query string, so nothing is passed as values.
            SetupRequest = request => request.SetupGet(r => r.QueryString).Returns(HttpUtility.ParseQueryString(query));
            return Run("TestMessage", "", "GET");
        }

        private static bool Listening(int port)
        {
            try
            {
                // The TcpClient constructor connects right away; the connection is closed at once,
                // and only success matters.
                using (new TcpClient("127.0.0.1", port))
                {
                    return true;
                }
            }
            catch (SocketException)
            {
                // Only a refused connection is reported as not listening; other exceptions
                // propagate.
                return false;
            }
        }

        [Fact]
        public void TemplatesAndWxPayHelpShowTheStoreAddress()
        {
            // Sets the store address directly in the table so the pages below have a path to build
            // on.
            Database.Execute("UPDATE V5ESB_Market_Opened SET Path = @p0 WHERE Code = 'C001'", "http://shop.example/");
            var page = Page("SelectTemplate");
            Assert.Equal(new[] { "默认模板", "简约模板" }, ((List<Template>)page["TemplatList"]).Select(t => t.Name));
            // ajaxUrl is the stored store path, unchanged.
            Assert.Equal("http://shop.example/", page["ajaxUrl"]);
            // The second help URL is the store path followed by member/WxPay.aspx.
            Assert.Equal("http://shop.example/member/WxPay.aspx", ((List<string>)Page("WxPayHelp")["UrlList"])[1]);
        }

        [Fact]
        public void WxPaySettingsAndSwitchAreSaved()
        {
            // Before anything is saved, PartnerID is an empty string and isact the string "false".
            Assert.Equal(new object[] { "", "false" }, new[] { Page("EditWxPay")["PartnerID"], Page("EditWxPay")["isact"] });
            // A checkbox posts "on" when ticked; the page then reports isact as "true".
            Assert.Equal("ok", Run("EditWxPay", "isact=on&PartnerID=1900&PartnerKey=pk&paySignKey=sk"));
            var page = Page("EditWxPay");
            Assert.Equal(new object[] { "1900", "pk", "sk", "true" }, new[] { page["PartnerID"], page["PartnerKey"], page["paySignKey"], page["isact"] });
            // Leaving isact out of the form, as an unticked box does, switches it back off.
            Assert.Equal("ok", Run("EditWxPay", "PartnerID=1901&PartnerKey=pk&paySignKey=sk"));
            Assert.Equal(new object[] { "1901", "false" }, new[] { Page("EditWxPay")["PartnerID"], Page("EditWxPay")["isact"] });
            // Both saves wrote to one payment row, so the second updated it rather than adding
            // another.
            Assert.Single(new Repository<Payment>().GetAll());
        }

        [Fact]
        public void AreasAnswerJsonAndScaffoldPostsGoBackToIndex()
        {
            // Children of a parent ID come back as id/name JSON pairs; a code with no children
            // gives an empty array.
            Assert.Equal("[{\"id\":\"440100\",\"name\":\"广州市\"},{\"id\":\"440300\",\"name\":\"深圳市\"}]", Run("GetAreaByPID", "pid=440000"));
            Assert.Equal("[]", Run("GetAreaByPID", "pid=440305"));
            foreach (string action in new[] { "Create", "Edit", "Delete" })
            {
                // Each of these POST actions ignores its input and redirects to Index.
                var redirect = Assert.IsType<RedirectToRouteResult>(Invoke(new DrpSettingController(), action, "id=1"));
                Assert.Equal("Index", redirect.RouteValues["action"]);
            }
        }
    }
}

/*
 * Tests shop authorisation, shop listing and deletion, goods import, grounding, the distribution
 * plugin list and area lookups. It calls ShopController, ImportGoodsController,
 * DrpPluginController and AreaController as the admin user, who is placed straight into the
 * session. Get sets the request's query string before a GET, for actions that read their
 * parameters from it. Authorize builds the query a seller's authorisation redirect carries. The
 * import test runs MiddlePlatform.Program on a free local port once per process, points the
 * MiddlePlatformUrl setting at it, and clears the setting afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using MIDENIA.App.BMC.UI.Controllers;
using MIDENIA.App.BMC.UI.ViewModels.Product;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.Web.Mvc;
using MIDENIA.MetaData.DRP.Model;
using MIDENIA.MetaData.Market.Model;
using MIDENIA.MetaData.Product.Model;
using MIDENIA.Service.Product.Repositories;
using MIDENIA.Service.Security.Services;
using Xunit;

namespace MIDENIA.App.BMC.UI.Tests
{
    public class ShopTests : Harness
    {
        /// <summary>
        /// The JSON text these actions answer on success.
        /// </summary>
        private const string Ok = "{\"Code\":\"0\",\"Message\":\"\"}";

        /// <summary>
        /// Base URL of the in-process middle platform. It is set on the first start and reused by
        /// later tests.
        /// </summary>
        private static string _middlePlatform;

        public ShopTests()
        {
            // Puts admin into the session directly instead of going through the login action.
            Session["User"] = new UserService().Find(u => u.UserCode == "admin");
        }

        private ActionResult Get(Controller controller, string action, string query, string values = "")
        {
            // These actions read their parameters from the query string, so the request mock is
            // set up with the parsed query before the GET.
            SetupRequest = request => request.SetupGet(r => r.QueryString).Returns(HttpUtility.ParseQueryString(query));
            return Invoke(controller, action, values, "GET");
        }

        /// <summary>
        /// Taobao's redirect after the seller of nick (Taobao user userID) authorised channel code.
        /// </summary>
        private ActionResult Authorize(string code, string userID, string nick = "nick1", int expiresIn = 86400)
        {
            // Every expiry field is sent, because the next test shows no shop is saved without
            // them. The access token is "token-" plus the nick, so each seller's session can be
            // told apart.
            return Get(new ShopController(), "ShopAuthorize", "code=" + code + "&taobao_user_id=" + userID + "&taobao_user_nick=" + nick
                + "&client_id=12345&client_secret=secret&access_token=token-" + nick + "&expires_in=" + expiresIn + "&refresh_token=r1"
                + "&r1_expires_in=1&r2_expires_in=2&re_expires_in=3&w1_expires_in=4&w2_expires_in=5");
        }

        private static Shop Shop(string code)
        {
            // Finds the shop by its channel code. The result is null when none exists, as the
            // failed-authorisation test checks.
            return new Repository<Shop>().Find(s => s.ChannelCode == code);
        }

        [Fact]
        public void AuthorisingCreatesOrBringsBackTheShopAttestationRenewsAndListShowsExpiry()
        {
            // Authorising C004 saves the nick, token, Taobao user ID, client ID and expiries on
            // the shop, and adds an Opened row with TypeID 6.
            Assert.IsType<ViewResult>(Authorize("C004", "9001"));
            Shop shop = Shop("C004");
            Assert.Equal(new object[] { "nick1", "token-nick1", "9001", 12345L, 86400L, 1L, 5L }, new object[] { shop.Account, shop.Session, shop.ShopID, shop.AppKey, shop.ExpiresIn, shop.R1_Expires_in, shop.W2_Expires_in });
            Assert.Equal(6, new Repository<Opened>().Find(o => o.Code == "C004").TypeID);

            // Attestation renews the token, refresh token and expiries, then redirects to the shop
            // index.
            var redirect = Assert.IsType<RedirectResult>(Get(new ShopController(), "Attestation", "code=C004&access_token=token2&taobao_user_nick=nick1&r1_expires_in=10&r2_expires_in=10&re_expires_in=10&w1_expires_in=10&w2_expires_in=10&refresh_token=r2"));
            Assert.Equal("/Shop/Index", redirect.Url);
            Assert.Equal(new object[] { "token2", "r2", 10L }, new object[] { Shop("C004").Session, Shop("C004").Refresh_Token, Shop("C004").R1_Expires_in });

            // The C002 code is taken as C003; a shop authorised an hour ago for 60 seconds has expired.
            Authorize("C002", "9002", "nick2", 60);
            Database.Execute("UPDATE V5ESB_Market_Shop SET CreateData = @p0 WHERE ChannelCode = 'C003'", DateTime.Now.AddHours(-1));
            // The list shows the newer shop first. outOfDate marks C003 "true", since it was
            // created an hour ago for 60 seconds, and C004 "false" with 86400 seconds.
            var index = Assert.IsType<ViewResult>(Get(new ShopController(), "Index", ""));
            Assert.Equal(new[] { "C004", "C003" }, ((List<Shop>)index.ViewData["list"]).Select(s => s.ChannelCode));
            Assert.Equal(new Dictionary<string, string> { { "C004", "false" }, { "C003", "true" } }, index.ViewData["outOfDate"]);

            // Authorising again brings the deleted shop back.
            Assert.Equal(Ok, Text(Invoke(new ShopController(), "DeleteShop", "shopID=" + Shop("C003").ID)));
            Authorize("C002", "9002", "nick2", 60);
            Assert.False(Shop("C003").IsDel);
            // Only one shop row exists for Taobao user 9002 after the restore.
            Assert.Equal(1, new Repository<Shop>().Filter(s => s.ShopID == "9002").Count());
        }

        [Fact]
        public void AuthorisingWithoutTheExpiriesShowsTheErrorAndSavesNoShop()
        {
            // Without the expiry fields the action shows the Error view and saves no shop.
            var result = Assert.IsType<ViewResult>(Get(new ShopController(), "ShopAuthorize", "code=C004&taobao_user_id=9001&taobao_user_nick=nick1&client_id=12345&access_token=t1"));
            Assert.Equal("Error", result.ViewName);
            Assert.Null(Shop("C004"));
        }

        [Fact]
        public void ChannelCodeIsNewAndDeleteShopRemovesItsChannelProducts()
        {
            // GenerateChannelCode answers the next unused code: C004 at first, then C005 once C004
            // is taken.
            Assert.Equal("C004", Text(Invoke(new ShopController(), "GenerateChannelCode")));
            Authorize("C004", "9001");
            Assert.Equal("C005", Text(Invoke(new ShopController(), "GenerateChannelCode")));

            Database.Execute("INSERT INTO V5ESB_Product_Product (ID, Name, Status) VALUES (1, '甲', 1)");
            Database.Execute("INSERT INTO V5ESB_Product_ItemInChannel (ProductID, ChannelCode, Status, NumIID) VALUES (1, 'C004', 1, 11), (1, 'C001', 0, 0)");
            // Deleting the shop flags its C004 listing as deleted and sets the product's Status to
            // 0. The C001 listing is left as it was.
            Assert.Equal(Ok, Text(Invoke(new ShopController(), "DeleteShop", "shopID=" + Shop("C004").ID)));
            Assert.Empty((List<Shop>)((ViewResult)Get(new ShopController(), "Index", "")).ViewData["list"]);
            Assert.True(new ItemInChannelRepository().Find(i => i.ChannelCode == "C004").IsDel);
            Assert.Equal(0, new Repository<Product>().Find(p => p.ID == 1).Status);
            Assert.False(new ItemInChannelRepository().Find(i => i.ChannelCode == "C001").IsDel);
        }

        [Fact]
        public void ImportWritesDownloadedItemsAsProductsAndFailedItemsCanBeRetried()
        {
            // Points the import at the local middle platform before any shop is authorised.
            SetAppSetting("MiddlePlatformUrl", StartMiddlePlatform());
            try
            {
                // A fresh nick per run keeps this test's items apart from others stored on the
                // shared platform.
                string nick = "n" + Guid.NewGuid().ToString("N").Substring(0, 8);
                Authorize("C004", "9001", nick);
                long numIID;
                using (var client = new WebClient())
                {
                    // Adds one on-sale item for the nick on the middle platform and reads back its
                    // num_iid.
                    byte[] answer = client.UploadValues(_middlePlatform + "item/add", new NameValueCollection { { "session", "s" }, { "nick", nick }, { "title", "淘宝衬衫" }, { "price", "30" }, { "num", "2" }, { "approve_status", "onsale" } });
                    numIID = (long)Newtonsoft.Json.Linq.JObject.Parse(System.Text.Encoding.UTF8.GetString(answer))["num_iid"];
                }

                // An unknown shop code is refused with Code -1 and its code in the message. C004
                // starts an import that StartExecuteImport then runs to completion.
                Assert.Equal("{\"Code\":\"-1\",\"Message\":\"店铺不存在，店铺代码[C009]\"}", Text(Invoke(new ImportGoodsController(), "StartImport", "Code=C009")));
                Assert.Equal(Ok, Text(Invoke(new ImportGoodsController(), "StartImport", "Code=C004")));
                Assert.Equal("{\"SuccessCount\":1,\"FailCount\":0,\"Finished\":true}", Text(Invoke(new ImportGoodsController(), "StartExecuteImport")));
                ItemInChannel item = new ItemInChannelRepository().Find(i => i.ChannelCode == "C004");
                Assert.Equal(new object[] { numIID, "淘宝衬衫", 30m, 1 }, new object[] { item.NumIID, item.ProductName, item.SalesPrice, item.Status });
                Assert.Equal("淘宝衬衫", new Repository<Product>().Find(p => p.ID == item.ProductID).Name);
                Assert.IsType<ViewResult>(Invoke(new ImportGoodsController(), "ImportSucceed", method: "GET"));
                // Once the import has finished, a further execute answers Code -1.
                Assert.StartsWith("{\"Code\":\"-1\"", Text(Invoke(new ImportGoodsController(), "StartExecuteImport")));

                // Retrying the item again and an item the shop lacks: the first is updated, not added twice.
                Assert.Equal(Ok, Text(Invoke(new ImportGoodsController(), "StartImportFail", "multiNumID=[" + numIID + ",999]")));
                Assert.Equal("{\"SuccessCount\":1,\"FailCount\":1,\"Finished\":true}", Text(Invoke(new ImportGoodsController(), "StartExecuteImport")));
                Assert.Equal(1, new Repository<Product>().GetAll().Count());
                var fail = Assert.IsType<ViewResult>(Invoke(new ImportGoodsController(), "ImportFail", method: "GET"));
                // The fail page lists the IDs that could not be imported, here only 999.
                Assert.Equal(new List<long> { 999 }, fail.ViewData["list"]);
            }
            finally
            {
                // Clears the setting even when an assert fails, so later tests do not reach the
                // local platform.
                SetAppSetting("MiddlePlatformUrl", null);
            }
        }

        [Fact]
        public void GroundingShowsPriceFormAndChannelAnswersTaobaoShopID()
        {
            Authorize("C004", "9001");
            // Inserts a detail row pricing product 7 at 25. Grounding shows that price together
            // with the one authorised shop.
            Database.Execute("INSERT INTO V5ESB_Product_ProductDetail (ProductID, SalesPrice) VALUES (7, 25)");
            var model = (ProductPriceViewModel)Assert.IsType<ViewResult>(Invoke(new ImportGoodsController(), "Grounding", "productId=7", "GET")).Model;
            Assert.Equal(new object[] { 7, 25m, "C004" }, new object[] { model.ProductID, model.SalesPrice, model.shops.Single().ChannelCode });
            // Answers the Taobao user ID of the channel's shop, or empty text for a channel that
            // has no authorised shop.
            Assert.Equal("9001", Text(Invoke(new ImportGoodsController(), "GetThisChannelTaobaoSid", "channelCode=C004")));
            Assert.Equal("", Text(Invoke(new ImportGoodsController(), "GetThisChannelTaobaoSid", "channelCode=C001")));
        }

        [Fact]
        public void PluginListFiltersByStateAndChangeInfoKeepsUnsentDetails()
        {
            Authorize("C004", "9001", "nick1");
            Authorize("C005", "9002", "nick2");
            int first = Shop("C004").ID;
            // ChangeInfo saves plugin info per shop from the query string. The second call sends
            // only Remark, yet QQ, Tel, Weibo and State are kept.
            Assert.Equal("true", Text(Get(new DrpPluginController(), "ChangeInfo", "ShopId=" + first + "&QQ=100&Tel=138&Weibo=wb&State=2")));
            Assert.Equal("true", Text(Get(new DrpPluginController(), "ChangeInfo", "ShopId=" + first + "&Remark=新")));
            V5Plugin_Info info = new Repository<V5Plugin_Info>().Find(i => i.ShopId == first);
            Assert.Equal(new object[] { "100", "138", "wb", "新", 2 }, new object[] { info.QQ, info.Tel, info.WeiBo, info.Remark, info.State });

            // State 2 with an Account filter finds only C004. All lists both shops, State 5 lists
            // none, and State 0 gives the shop that has no info yet.
            var list = (PagedList<Shop_TaoBao>)Assert.IsType<PartialViewResult>(Invoke(new DrpPluginController(), "GetTaobaoShop", "CurrentPageIndex=1&State=2&Where=Account like 'nick%'")).Model;
            Assert.Equal(new object[] { 1, "C004", "100" }, new object[] { list.TotalRecords, list.DataSource.Single().ChannelCode, list.DataSource.Single().QQ });
            var all = (PagedList<Shop_TaoBao>)((PartialViewResult)Invoke(new DrpPluginController(), "GetTaobaoShop", "CurrentPageIndex=1&State=All&Where=")).Model;
            Assert.Equal(2, all.TotalRecords);
            Assert.Empty(((PagedList<Shop_TaoBao>)((PartialViewResult)Invoke(new DrpPluginController(), "GetTaobaoShop", "CurrentPageIndex=1&State=5&Where=")).Model).DataSource);
            var unset = (PagedList<Shop_TaoBao>)((PartialViewResult)Invoke(new DrpPluginController(), "GetTaobaoShop", "CurrentPageIndex=1&State=0&Where=")).Model;
            Assert.Equal("C005", unset.DataSource.Single().ChannelCode);
            // The index counts shops per state: one in state 0 and one in state 2.
            Assert.Equal(new Dictionary<int, int> { { 0, 1 }, { 2, 1 } }, ((ViewResult)Invoke(new DrpPluginController(), "Index", method: "GET")).ViewData["InitView"]);
        }

        [Fact]
        public void AreaListGivesChildrenAndLocationsGiveEachDistrictsPath()
        {
            // Gives the child areas of 440000 as JSON. GetLocationList gives each district under a
            // city with its full path, and an unknown ID gives an empty array.
            Assert.Equal("[{\"ID\":440100,\"ParentID\":440000,\"Name\":\"广州市\"},{\"ID\":440300,\"ParentID\":440000,\"Name\":\"深圳市\"}]", Text(Get(new AreaController(), "GetAreaList", "ID=440000")));
            Assert.Equal("[{\"AreaID\":440106,\"Country\":\"中国\",\"State\":\"广东省\",\"City\":\"广州市\",\"District\":\"天河区\"}]", Text(Invoke(new AreaController(), "GetLocationList", "ID=440100", "GET")));
            Assert.Equal("[]", Text(Invoke(new AreaController(), "GetLocationList", "ID=5", "GET")));
        }

        /// <summary>
        /// Runs the middle-platform stand-in in this process once, on a free port.
        /// </summary>
        private static string StartMiddlePlatform()
        {
            // Starts only on the first call in the process. Later calls reuse the same URL.
            if (_middlePlatform == null)
            {
                _middlePlatform = "http://127.0.0.1:" + FreePort() + "/";
                // A fresh state file per start keeps data from earlier runs out of the platform.
                string state = Path.Combine(Path.GetTempPath(), "middleplatform-" + Guid.NewGuid().ToString("N") + ".json");
                // Runs on a background thread so the server does not keep the test process alive.
                new Thread(() => MiddlePlatform.Program.Main(new[] { _middlePlatform, state })) { IsBackground = true }.Start();
                // Gives the server half a second to start listening before the first request;
                // nothing else waits for it.
                Thread.Sleep(500);
            }
            return _middlePlatform;
        }
    }
}

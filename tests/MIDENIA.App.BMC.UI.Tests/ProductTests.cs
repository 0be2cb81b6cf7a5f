/*
 * Runs ProductController actions end to end through the Harness base class and checks what comes
 * back: partial views and views with their models and ViewData, JSON or plain text answers, and
 * the rows written, which are read back through the product services and repositories. Run, Save
 * and OnSale build the form-encoded request strings, with JSON in some values. Load and Item read
 * a product or one of its channel rows. Tests that need shops, delivery templates, categories or
 * share rows insert them with Database.Execute before invoking the action that reads them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MIDENIA.App.BMC.UI.Controllers;
using MIDENIA.App.BMC.UI.ViewModels.Product;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.Web.Mvc;
using MIDENIA.MetaData.Product.Model;
using MIDENIA.MetaData.Product.View;
using MIDENIA.Service.Product.Repositories;
using MIDENIA.Service.Product.Services;
using MIDENIA.Service.Security.Services;
using Moq;
using Xunit;

namespace MIDENIA.App.BMC.UI.Tests
{
    public class ProductTests : Harness
    {
        /// <summary>
        /// Success answer used by most write actions: Code "0" and an empty Message, compared as
        /// exact text.
        /// </summary>
        private const string Ok = "{\"Code\":\"0\",\"Message\":\"\"}";

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with the admin user
        /// placed in Session["User"] before any action is invoked.
        /// </summary>
        public ProductTests()
        {
            Session["User"] = new UserService().Find(u => u.UserCode == "admin");
        }

        /// <summary>
        /// Each call uses a fresh controller, and the result is turned into a string by Text. With
        /// no arguments it is a POST with no form values, as the upload test uses it.
        /// </summary>
        private string Run(string action, string values = "", string method = "POST")
        {
            return Text(Invoke(new ProductController(), action, values, method));
        }

        /// <summary>
        /// Builds the SaveProduct body and parses the answer as the new product's ID.
        /// IsSpecificationEnabled is true only when detail rows are given. Stock is always 5 and
        /// food-security info is an empty object. For example, Save("乙", 20,
        /// "[{\"SalesPrice\":18},{\"SalesPrice\":25}]") sends price 20 with two specification rows.
        /// </summary>
        private int Save(string name, decimal price = 10, string details = "[]")
        {
            return int.Parse(Run("SaveProduct", "productViewStr={\"Product\":{\"Name\":\"" + name + "\",\"SalesPrice\":" + price
                + ",\"Stock\":5,\"IsSpecificationEnabled\":" + (details != "[]" ? "true" : "false") + "},\"ProductDetails\":" + details + "}&foodSecurityInfoStr={}"));
        }

        /// <summary>
        /// Puts one product on sale on one channel. The channel price is the rate applied to the
        /// product price, as the later tests show: 10 at rate 1.5 is stored as 15. The answer text
        /// is returned so callers can compare it with Ok.
        /// </summary>
        private string OnSale(int id, string channel, decimal rate = 1)
        {
            return Run("SetProductOnSale", "setOnSaleRequestStr={\"MultiProductID\":[" + id + "],\"ChannelPriceRates\":[{\"ChannelCode\":\"" + channel + "\",\"Rate\":" + rate + "}]}&productLineID=-1");
        }

        private static Product Load(int id)
        {
            return new ProductService().Find(p => p.ID == id);
        }

        /// <summary>
        /// The channel row for one product on one channel, used to read the channel's own name,
        /// price, recommendation and delete flag.
        /// </summary>
        private static ItemInChannel Item(int id, string channel)
        {
            return new ItemInChannelRepository().Find(i => i.ProductID == id && i.ChannelCode == channel);
        }

        [Fact]
        public void ListShowsOnePageWithTabCountsAndSearchFindsByName()
        {
            // 18 products in all: this one plus 17 more, with only this one on sale, so the tab
            // counts below are 18 overall, 1 on sale and 17 not.
            int first = Save("衬衫");
            for (int i = 0; i < 17; i++)
            {
                Save("裤子" + i);
            }
            Assert.Equal(Ok, OnSale(first, "C001"));

            var onSale = Assert.IsType<PartialViewResult>(Invoke(new ProductController(), "ProductList", "ProductPageIndex=1&Groups=Tab-d1", "GET"));
            Assert.Equal("C001", ((PagedList<ProductViewReport>)onSale.Model).DataSource.Single().Channels);
            Assert.Equal(18, onSale.ViewData["tempQuanBu"]);
            Assert.Equal(1, onSale.ViewData["d1"]);
            // Page 2 holds the last 3 of the 18 records, so page 1 held 15.
            var second = (PagedList<ProductViewReport>)((PartialViewResult)Invoke(new ProductController(), "ProductList", "ProductPageIndex=2", "GET")).Model;
            Assert.Equal(new[] { 3, 18 }, new[] { second.DataSource.Count, second.TotalRecords });
            Assert.Equal("17", Run("GetProductCountByGroups", "Groups=Tab-d2", "GET"));

            var found = (PagedList<ViewModels.Product.ProductList>)((PartialViewResult)Invoke(new ProductController(), "SearchProducts", "condition=衬&appCode=C001", "GET")).Model;
            // The shop name is the dictionary key, and the price comes back as the string "10".
            Assert.Equal(new[] { "衬衫", "衬衫", "10" }, new[] { found.DataSource.Single().Name, found.DataSource.Single().SellingProductInShop["微商城"], found.DataSource.Single().SalesPrice });
        }

        [Fact]
        public void SavedProductOpensForEditingKeepsItsDetailAndBadJsonGivesError()
        {
            int id = Save("衬衫");
            var edit = Assert.IsType<ViewResult>(Invoke(new ProductController(), "AddProduct", "productID=" + id, "GET"));
            Assert.Contains("\"Name\":\"衬衫\"", (string)edit.ViewData["productViewObj"]);

            // Sending the existing ID updates in place: the same ID is returned and the single
            // detail row takes the new price 12. The food-security info is stored with it.
            Assert.Equal(id.ToString(), Run("SaveProduct", "productViewStr={\"Product\":{\"ID\":" + id + ",\"Name\":\"新衬衫\",\"SalesPrice\":12}}&foodSecurityInfoStr={\"Factory\":\"一厂\"}"));
            Assert.Equal("新衬衫", Load(id).Name);
            Assert.Equal(12m, new ProductDetailRepository().Filter(d => d.ProductID == id).Single().SalesPrice);
            Assert.Equal("一厂", new ProductService().GetProductFoodSecurityInfo(id).Factory);
            // Malformed JSON is answered with Code -1 and a format message rather than an
            // exception.
            Assert.Equal("{\"Code\":\"-1\",\"Message\":\"格式错误\"}", Run("SaveProduct", "productViewStr={bad&foodSecurityInfoStr={}"));
        }

        [Fact]
        public void PublishPutsOnSaleTaobaoFailureIsMinusTwoAndInStockTakesOff()
        {
            int id = Save("衬衫");
            // C003 is created now, while C004 was created two days ago. Both have ExpiresIn 86400,
            // one day, so only C004's authorisation has run out; IsOutOfDate relies on this below.
            Database.Execute("INSERT INTO V5ESB_Market_Shop (ChannelCode, Title, Account, Session, ExpiresIn, CreateData) VALUES "
                + "('C003', '淘宝店铺二', 'two', 's2', 86400, @p0), ('C004', '淘宝店铺三', 'three', 's3', 86400, @p1)", DateTime.Now, DateTime.Now.AddDays(-2));

            // The middle platform is not reached (another test class may have pointed the setting at its stand-in), so
            // the Taobao shop fails; the own shop is written.
            SetAppSetting("MiddlePlatformUrl", "http://127.0.0.1:" + FreePort() + "/");
            string answer = Run("PublishProductForAdd", "setOnSaleRequestStr={\"MultiProductID\":[" + id + "],\"ChannelPriceRates\":[{\"ChannelCode\":\"C001\",\"Rate\":1.5},{\"ChannelCode\":\"C003\",\"Rate\":1}]}");
            // The failure uses Code -2 and names both the product and the shop title.
            Assert.StartsWith("{\"Code\":\"-2\",\"Message\":\"商品[衬衫]同步到渠道[淘宝店铺二]失败：", answer);
            // Only the C001 row exists, at 10 × 1.5 = 15, so the failing Taobao channel wrote
            // nothing.
            Assert.Equal(15m, new ItemInChannelRepository().Filter(i => i.ProductID == id).Single().SalesPrice);
            Assert.Equal(1, Load(id).Status);

            // The expired shop is answered with its title, and a shop still within its period with
            // "0".
            Assert.Equal("淘宝店铺三", Run("IsOutOfDate", "channelCode=C004&multiIDStr=[" + id + "]", "GET"));
            Assert.Equal("0", Run("IsOutOfDate", "channelCode=C003&multiIDStr=[" + id + "]", "GET"));

            // Taking the product off its only channel drops its Status from 1 to 0. Publishing to
            // one channel brings it back to 1 and stores the channel's own name, price and
            // category IDs.
            Assert.Equal(Ok, Run("SetProductInStock", "multiIDStr=[" + id + "]&multiCodeStr=[\"C001\"]", "GET"));
            Assert.Equal(0, Load(id).Status);
            Assert.Equal(Ok, Run("PublishToSingleChannel", "channelItemViewObjStr={\"ChannelItem\":{\"ProductID\":" + id + ",\"ChannelCode\":\"C001\",\"ProductName\":\"渠道衬衫\",\"SalesPrice\":9}}&destributionPriceStr=&productInCategoryCategoryIDsStr=[4]"));
            Assert.Equal(new object[] { "渠道衬衫", 9m, 1 }, new object[] { Item(id, "C001").ProductName, Item(id, "C001").SalesPrice, Load(id).Status });
            Assert.Equal("[4]", Run("GetProductInCategoryIDsByProductIDAndChannelCode", "productID=" + id + "&channelCode=C001", "GET"));
        }

        [Fact]
        public void DetailShowsChannelPricesNeighboursAndRangeWithoutRenamingTheProduct()
        {
            int a = Save("甲");
            // b has two specification rows, 18 and 25. Putting b on sale at rate 2 gives channel
            // prices 36 and 50, hence the range "36~50".
            int b = Save("乙", 20, "[{\"SalesPrice\":18},{\"SalesPrice\":25}]");
            int c = Save("丙");
            OnSale(b, "C001", 2);
            Run("PublishToSingleChannel", "channelItemViewObjStr={\"ChannelItem\":{\"ProductID\":" + b + ",\"ChannelCode\":\"C001\",\"ProductName\":\"乙渠道版\",\"SalesPrice\":40}}&destributionPriceStr=&productInCategoryCategoryIDsStr=");

            var detail = Assert.IsType<ViewResult>(Invoke(new ProductController(), "ProductDetail", "productID=" + b + "&appCode=C001", "GET"));
            // The detail view for a channel shows the channel's product name, while the stored
            // product keeps "乙".
            Assert.Equal("乙渠道版", ((ProductView)detail.ViewData["productObj"]).Product.Name);
            Assert.Equal("乙", Load(b).Name);
            var channel = ((List<ProductChennelInfoModel>)detail.ViewData["productChannelList"]).Single();
            Assert.Equal(new object[] { "微商城", 2, (short)1, "36~50" }, new object[] { channel.ChannelName, channel.SKUCount, channel.State, channel.PriceRange });
            // skuDic maps each specification's index to its own price, not the channel price.
            Assert.Equal(new Dictionary<int, string> { { 0, "18" }, { 1, "25" } }, detail.ViewData["skuDic"]);

            var view = Assert.IsType<ViewResult>(Invoke(new ProductController(), "ProductView", "productID=" + b + "&appCode=PLATFORM", "GET"));
            // Neighbours of b in the listing are c before it and a after it.
            Assert.Equal(new[] { c, a }, ((List<Product>)view.ViewData["preAndNext"]).Select(p => p.ID));
            // A zero product ID yields an empty result, not a view.
            Assert.IsType<EmptyResult>(Invoke(new ProductController(), "ProductDetail", "productID=0", "GET"));
        }

        [Fact]
        public void DetailPriceRangeLeavesOutDeletedChannelRows()
        {
            int id = Save("乙", 20, "[{\"SalesPrice\":18},{\"SalesPrice\":25}]");
            OnSale(id, "C001");
            // Adds a deleted channel row at 99. The range and SKU count must still come from the
            // two live rows, giving "18~25" and 2.
            Database.Execute("INSERT INTO V5ESB_Product_ProductInChannel (ProductID, ProductDetailID, ChannelCode, SalesPrice, IsDel) VALUES (@p0, 0, 'C001', 99, 1)", id);

            var detail = Assert.IsType<ViewResult>(Invoke(new ProductController(), "ProductDetail", "productID=" + id + "&appCode=PLATFORM", "GET"));
            var channel = ((List<ProductChennelInfoModel>)detail.ViewData["productChannelList"]).Single();
            Assert.Equal(new object[] { 2, "18~25" }, new object[] { channel.SKUCount, channel.PriceRange });
        }

        [Fact]
        public void SearchListsProductsOnShopsOfOneNameAndOnTheDistributionChannelWithoutMarketPrices()
        {
            int a = Save("甲", 20, "[{\"SalesPrice\":18},{\"SalesPrice\":25}]");
            OnSale(a, "C001");
            OnSale(a, "C002");
            // Gives C002 the same title as C001, then inserts product 90 straight into the tables,
            // on sale only on C002.
            Database.Execute("UPDATE V5ESB_Market_Opened SET Title = '微商城' WHERE Code = 'C002';"
                + "INSERT INTO V5ESB_Product_Product (ID, Name, SalesPrice) VALUES (90, '乙', 30);"
                + "INSERT INTO V5ESB_Product_ItemInChannel (ProductID, ChannelCode, ProductName, SalesPrice, Status) VALUES (90, 'C002', '乙', 30, 1)");
            Func<string, List<ViewModels.Product.ProductList>> search = appCode => (List<ViewModels.Product.ProductList>)((PagedList<ViewModels.Product.ProductList>)((PartialViewResult)Invoke(new ProductController(), "SearchProducts", "condition=&appCode=" + appCode, "GET")).Model).DataSource;

            // Two shops sharing one title appear as a single key in SellingProductInShop.
            Assert.Equal(new[] { "微商城" }, search("PLATFORM").Single(p => p.ID == a).SellingProductInShop.Keys);
            // On C002 each product shows a single price as a range, 20~20 for a even though its
            // specifications are 18 and 25.
            Assert.Equal(new[] { "20~20", "30~30" }, search("C002").Select(p => p.SalesPrice));
        }

        [Fact]
        public void UploadedImageGetsThumbnailAndDeleteStaysInItsFolder()
        {
            byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");
            // The mocked posted file writes the real bytes to whatever path the controller passes
            // to SaveAs, so the stored file and its thumbnail exist on disk.
            var file = new Mock<HttpPostedFileBase>();
            file.SetupGet(f => f.FileName).Returns("a.png");
            file.SetupGet(f => f.ContentLength).Returns(png.Length);
            file.Setup(f => f.SaveAs(It.IsAny<string>())).Callback((string path) => File.WriteAllBytes(path, png));
            var files = new Mock<HttpFileCollectionBase>();
            files.Setup(f => f[0]).Returns(file.Object);
            // The request hook makes Request.Files[0] return the mocked file.
            SetupRequest = request => request.SetupGet(r => r.Files).Returns(files.Object);

            string name = Run("UploadImage");
            string folder = Path.Combine(Path.GetTempPath(), "UploadFile/Product/");
            Assert.True(File.Exists(folder + name));
            Assert.True(File.Exists(Path.Combine(Path.GetTempPath(), "ThumbnailImage/320/UploadFile/Product/", name)));
            // A name that climbs out of the folder with "../" is refused with "0" and nothing is
            // deleted. The plain name answers "1" and removes the file.
            Assert.Equal("0", Run("DeleteProductImg", "imgName=../" + name));
            Assert.Equal("1", Run("DeleteProductImg", "imgName=" + name));
            Assert.False(File.Exists(folder + name));
        }

        [Fact]
        public void DeleteOneAndSeveralProductsAndTheirChannelItems()
        {
            int a = Save("甲"), b = Save("乙"), c = Save("丙");
            OnSale(a, "C001");
            // Deleting a product also marks its channel rows deleted.
            Assert.Equal(Ok, Run("DeleteProduct", "id=" + a + "&appCode=PLATFORM", "GET"));
            Assert.True(Item(a, "C001").IsDel);
            // The batch action takes the IDs as JSON strings.
            Assert.Equal(Ok, Run("DeleteAllSelectedProduct", "deleteProductIDArray=[\"" + b + "\",\"" + c + "\"]&appCode=PLATFORM"));
            // Deleted products still load, with IsDel set.
            Assert.All(new[] { a, b, c }, id => Assert.True(Load(id).IsDel));
            // Deleting an already deleted product answers Code -1 with a not-found message.
            Assert.Equal("{\"Code\":\"-1\",\"Message\":\"商品不存在或已删除\"}", Run("DeleteProduct", "id=" + b + "&appCode=PLATFORM", "GET"));
        }

        [Fact]
        public void LookupsAnswerJson()
        {
            Database.Execute("INSERT INTO V5ESB_Delivery_DeliveryTemplate (ID, Name) VALUES (5, '默认');"
                + "INSERT INTO V5ESB_Delivery_DeliveryFee (DeliveryTemplateID, ServiceType, Destination, StartStandard, StartFee, AddStandard, AddFee) "
                + "VALUES (5, 'express', '110000,310000', '1', '8', '1', '2'), (5, 'ems', '310000', '1', '6.5', '1', '3');"
                + "INSERT INTO V5ESB_Product_ProductLine (ID, Name) VALUES (3, '服装');"
                + "INSERT INTO V5ESB_Product_ProductCategory (ID, ChannelCode, Name, ParentID) VALUES (4, 'C001', '新品', 0)");
            int id = Save("衬衫");

            Assert.Contains("\"ID\":5,\"Name\":\"默认\"", Run("GetTaobaoAllDeliveryTemplate", method: "GET"));
            // Destination codes come back as names joined with "、".
            Assert.Contains("\"DestinationName\":\"北京、上海\"", Run("GetDeliveryTemplate", "id=5", "GET"));
            // The answer is 6.5, the StartFee of the ems row.
            Assert.Equal("6.5", Run("GetDeliveryCalculate", "deliveryID=5", "GET"));
            Assert.StartsWith("[{\"ID\":3,\"Name\":\"服装\",", Run("GetProductLineInfo", method: "GET"));
            Assert.StartsWith("[{\"ID\":4,\"ChannelCode\":\"C001\",\"Name\":\"新品\",\"ParentID\":0,", Run("GetProductInCategoryInfo", "channelCode=C001", "GET"));
            Assert.Contains("\"Name\":\"衬衫\"", Run("GetProductByID", "productID=" + id, "GET"));
            // The product was never published to C001, yet its own name is answered.
            Assert.Equal("衬衫", Run("GetItemInChannelProductName", "productID=" + id + "&channelCode=C001", "GET"));
            Assert.Contains("\"SalesPrice\":10", Run("GetDestributionSpec", "channelCode=C001&productID=" + id, "GET"));
            Assert.Contains("\"Code\":\"C003\"", Run("GetImpowerChannel", method: "GET"));
        }

        [Fact]
        public void RecommendOnlyWherePublishedAndStoreCategoriesAreReplaced()
        {
            int a = Save("甲"), b = Save("乙");
            OnSale(a, "C001");
            // b is not on C001, but the request still succeeds because a is; only published
            // products are marked.
            Assert.Equal(Ok, Run("RecommendToChannel", "recommendInfoStr={\"ChannelCode\":\"C001\",\"MultiProductID\":[" + a + "," + b + "]}"));
            Assert.True(Item(a, "C001").IsRecommend);
            // When none of the selected products is on the channel, the answer is Code -1.
            Assert.Equal("{\"Code\":\"-1\",\"Message\":\"所选商品未发布到该渠道\"}", Run("RecommendToChannel", "recommendInfoStr={\"ChannelCode\":\"C002\",\"MultiProductID\":[" + a + "]}"));
            Assert.Equal(Ok, Run("UnRecommendToChannel", "recommendInfoStr={\"ChannelCode\":\"C001\",\"MultiProductID\":[" + a + "]}"));
            Assert.False(Item(a, "C001").IsRecommend);

            Assert.Equal(Ok, Run("ChanngeProductInCategory", "multiIDStr=[" + a + "," + b + "]&productInCategoryCategoryIDsStr=[7,8]&channelCode=C001"));
            // Setting categories replaces the old ones for the products named: a ends with [9],
            // while b keeps [7,8].
            Assert.Equal(Ok, Run("ChanngeProductInCategory", "multiIDStr=[" + a + "]&productInCategoryCategoryIDsStr=[9]&channelCode=C001"));
            Assert.Equal("[9]", Run("GetProductInCategoryIDsByProductIDAndChannelCode", "productID=" + a + "&channelCode=C001", "GET"));
            Assert.Equal("[7,8]", Run("GetProductInCategoryIDsByProductIDAndChannelCode", "productID=" + b + "&channelCode=C001", "GET"));
        }

        [Fact]
        public void BatchPriceAndTitleChangeAllOrNothing()
        {
            int a = Save("甲", 10), b = Save("乙", 3);
            OnSale(a, "C001");
            // PLATFORM applies rate then amount to the product price only: a is 10 × 1.5 − 1 = 14
            // and b is 3 × 1.5 − 1 = 3.5. a's C001 row stays 10.
            Assert.Equal(Ok, Run("UpdatePrice", "updatePriceStr={\"MultiProductID\":[" + a + "," + b + "],\"ChannelCode\":\"PLATFORM\",\"Rate\":1.5,\"Amount\":-1}"));
            Assert.Equal(new[] { 14m, 3.5m, 10m }, new[] { Load(a).SalesPrice, Load(b).SalesPrice, Item(a, "C001").SalesPrice });
            // With amount −4, b would drop to 3.5 − 4 = −0.5, so the whole batch is refused and a
            // stays 14 although its own result, 10, would be valid.
            Assert.Equal("{\"Code\":\"-2\",\"Message\":\"设置失败，名称为[乙]的商品按此规则调价后有部分价格小于0\"}",
                Run("UpdatePrice", "updatePriceStr={\"MultiProductID\":[" + a + "," + b + "],\"ChannelCode\":\"PLATFORM\",\"Rate\":1,\"Amount\":-4}"));
            Assert.Equal(14m, Load(a).SalesPrice);
            // On a channel the rule starts from the channel price: 10 × 2 = 20, while the product
            // keeps 14.
            Assert.Equal(Ok, Run("UpdatePrice", "updatePriceStr={\"MultiProductID\":[" + a + "],\"ChannelCode\":\"C001\",\"Rate\":2,\"Amount\":0}"));
            Assert.Equal(new[] { 14m, 20m }, new[] { Load(a).SalesPrice, Item(a, "C001").SalesPrice });

            // Prefix and suffix change product names only on PLATFORM. The channel name "甲" is
            // untouched.
            Assert.Equal("0", Run("UpdateTitle", "multiIDStr=[" + a + "," + b + "]&titleItem=&prefix=新款&suffix=包邮&channelCode=PLATFORM"));
            Assert.Equal(new[] { "新款甲包邮", "新款乙包邮", "甲" }, new[] { Load(a).Name, Load(b).Name, Item(a, "C001").ProductName });
            Assert.Equal("0", Run("UpdateTitle", "multiIDStr=[" + a + "]&titleItem=春装&prefix=&suffix=&channelCode=C001"));
            Assert.Equal("春装", Item(a, "C001").ProductName);
            // The 21-character suffix would make "新款乙包邮" 26 characters, over 25, so nothing is
            // renamed. This holds even for the product listed first.
            Assert.Equal("错误，所选商品或其渠道上的标题修改后将超过25个字符或为空",
                Run("UpdateTitle", "multiIDStr=[" + b + "," + a + "]&titleItem=&prefix=&suffix=一二三四五六七八九十一二三四五六七八九十一&channelCode=PLATFORM"));
            Assert.Equal("新款乙包邮", Load(b).Name);
        }

        [Fact]
        public void SortMovesTheProductAsNamed()
        {
            int a = Save("甲"), b = Save("乙"), c = Save("丙");
            // Each move must succeed, and then the PLATFORM listing order is returned as one
            // string of names.
            Func<string, int, string> move = (type, id) =>
            {
                Assert.Equal(Ok, Run("ChangeSort", "type=" + type + "&productID=" + id));
                return string.Concat(new ProductService().SearchProducts(null, "PLATFORM").Select(p => p.Name));
            };
            // c goes last while 乙 stays ahead of 甲.
            Assert.Equal("乙甲丙", move("BOTTOM", c));
            Assert.Equal("乙丙甲", move("UP", c));
            Assert.Equal("甲乙丙", move("TOP", a));
            Assert.Equal("乙甲丙", move("DOWN", a));
            // b is already first, so UP still answers Ok and leaves the order as it is.
            Assert.Equal("乙甲丙", move("UP", b));
        }

        [Fact]
        public void ShareTreeListsEachLevelWithItsBreadcrumb()
        {
            int id = Save("衬衫");
            // Rows 1 and 2 are top-level shares of the product, and row 3 is a share under row 1.
            // Only wx-a has a WeiXin profile with a nickname.
            Database.Execute("INSERT INTO V5ESB_DRP_ProductShare (ID, ProductID, ParentID, LoginName) VALUES (1, @p0, 0, 'wx-a'), (2, @p0, 0, 'wx-b'), (3, @p0, 1, 'wx-c');"
                + "INSERT INTO V5ESB_WeiXin_UserInfo (WeiXinUserName, NickName) VALUES ('wx-a', '阿甲')", id);
            // The referrer URL is what the breadcrumb links back to.
            SetupRequest = request => request.SetupGet(r => r.UrlReferrer).Returns(new Uri("http://127.0.0.1/Product/ProductShare"));

            var first = (PagedList<ProductSharePlus>)((PartialViewResult)Invoke(new ProductController(), "GetProductShare", "CurrentPageIndex=1&Where=" + id + "&Type=1")).Model;
            // A login with no profile is shown as 未关注用户 with the login in brackets. isNext is true
            // only for row 1, the one with a child share.
            Assert.Equal(new[] { "阿甲", "未关注用户(wx-b)" }, first.DataSource.Select(s => s.productShare.LoginName));
            Assert.Equal(new[] { true, false }, first.DataSource.Select(s => s.isNext));
            var second = (PagedList<ProductSharePlus>)((PartialViewResult)Invoke(new ProductController(), "GetProductShare", "CurrentPageIndex=1&Where=1&Type=2&Depth=1")).Model;
            Assert.Equal("未关注用户(wx-c)", second.DataSource.Single().productShare.LoginName);
            // The crumb stored in session names each level visited with its count of users,
            // followed by the referrer after "|".
            Assert.Equal("一级分享：<a href='http://127.0.0.1/Product/ProductShare'class='c07'>wx-a(等2人)</a>,wx-c(等1人)|http://127.0.0.1/Product/ProductShare",
                Session["ProductShareCrumb"]);
        }
    }
}

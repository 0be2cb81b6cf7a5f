/*
 * Exercises the product-side admin controllers against the harness database: product lines, store
 * categories, commission rates, item groups, carousel images, brand articles, the column article,
 * the help center and QR codes. The constructor puts the admin user into the session directly
 * instead of logging in, and it replaces the global FormCollection binder with one built from
 * Request.Form. Many tests seed rows with raw SQL through Database.Execute and read results back
 * with Scalar, using || concatenation and group_concat to fold several columns or rows into one
 * string. Upload follows the same mocked-file pattern as the other settings tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MIDENIA.App.BMC.UI.Controllers;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.Web.Mvc;
using MIDENIA.MetaData.DRP.Model;
using MIDENIA.MetaData.DRP.Report;
using MIDENIA.MetaData.Product.Messaging;
using MIDENIA.MetaData.Product.Model;
using MIDENIA.Service.Security.Services;
using Moq;
using ThoughtWorks.QRCode.Codec;
using Xunit;

namespace MIDENIA.App.BMC.UI.Tests
{
    public class GoodsContentTests : Harness
    {
        public GoodsContentTests()
        {
            // The session user is what later checks see as CreatedBy and ModifiedBy "admin".
            Session["User"] = new UserService().Find(u => u.UserCode == "admin");
            // [ValidateInput(false)] makes MVC read the form unvalidated, which needs a real HttpContext.
            var binder = new Mock<IModelBinder>();
            binder.Setup(b => b.BindModel(It.IsAny<ControllerContext>(), It.IsAny<ModelBindingContext>()))
                .Returns((ControllerContext context, ModelBindingContext binding) => new FormCollection(context.HttpContext.Request.Form));
            // ModelBinders.Binders is static, so this replacement stays registered for every test
            // that runs after it in the process.
            ModelBinders.Binders[typeof(FormCollection)] = binder.Object;
        }

        private string Run(Controller controller, string action, string values = "", string method = "POST")
        {
            return Text(Invoke(controller, action, values, method));
        }

        private ViewDataDictionary Page(Controller controller, string action, string values = "", string method = "GET")
        {
            return Assert.IsAssignableFrom<ViewResultBase>(Invoke(controller, action, values, method)).ViewData;
        }

        private static string Scalar(string sql)
        {
            using (var connection = Database.Open())
            {
                // Convert.ToString turns a null or DBNull result into an empty string, so a
                // missing row reads as "".
                return Convert.ToString(Database.Command(connection, sql).ExecuteScalar());
            }
        }

        private string Upload(Controller controller, string name, int size)
        {
            var file = new Mock<HttpPostedFileBase>();
            file.SetupGet(f => f.FileName).Returns(name);
            file.SetupGet(f => f.ContentLength).Returns(size);
            file.Setup(f => f.SaveAs(It.IsAny<string>())).Callback((string path) => File.WriteAllBytes(path, new byte[size]));
            var files = new Mock<HttpFileCollectionBase>();
            files.Setup(f => f[0]).Returns(file.Object);
            SetupRequest = request => request.SetupGet(r => r.Files).Returns(files.Object);
            // Returns the stored file name on success, otherwise the size or type message.
            return Run(controller, "UploadImage");
        }

        [Fact]
        public void BrandsAreAddedEditedListedAndDeletedUnlessAProductUsesThem()
        {
            // All four rate fields; the add that omits them gets a JSON reply with Code "-1".
            const string rates = "txtSalesPriceRate=1&txtSalesPriceRate1=2&txtWholeSalePriceRate=0.8&txtDistributionPriceRate=0.9";
            Assert.Equal("ok", Run(new CommodityController(), "AddProductLine", "txtProduct=甲&" + rates));
            Assert.Equal("ok", Run(new CommodityController(), "AddProductLine", "txtProduct=乙&" + rates));
            Assert.Contains("\"Code\":\"-1\"", Run(new CommodityController(), "AddProductLine", "txtProduct=丙"));
            // The edit form prefixes each key with "edit", and the Replace derives that from
            // rates, so txtSalesPriceRate1 becomes edittxtSalesPriceRate1.
            Assert.Equal("ok", Run(new CommodityController(), "UpdateProductLine", "edithidUpdateId=1&edittxtProduct=甲二&" + rates.Replace("txt", "edittxt")));
            var line = (ProductLine)Assert.IsType<JsonResult>(Invoke(new CommodityController(), "UpdateCommodityProduction", "id=1", "GET")).Data;
            // SalesPriceRateMax is 2, which matches the second sales rate field, the only field
            // posted as 2.
            Assert.Equal(new object[] { "甲二", 2m, "admin" }, new object[] { line.Name, line.SalesPriceRateMax, line.ModifiedBy });
            Assert.Equal(2, ((PagedList<ProductLine>)((PartialViewResult)Invoke(new CommodityController(), "GetBrand", "CurrentPageIndex=1", "GET")).Model).TotalRecords);

            Database.Execute("INSERT INTO V5ESB_Product_Product (Name, ProductLineID) VALUES ('衬衫', 2)");
            Assert.Equal("no", Run(new CommodityController(), "DeleteProduction", "srt=[\"1\",\"2\"]"));
            Assert.Equal("乙", Scalar("SELECT group_concat(Name) FROM V5ESB_Product_ProductLine"));
        }

        [Fact]
        public void StoreCategoriesRefuseRepeatedNamesAndChildrenOfCategoriesHoldingProducts()
        {
            // Every add posts hidClassify=t. selClassify is the parent category, with 0 meaning
            // top level.
            Func<string, string> add = values => Text(Invoke(new CommodityController(), "AddCommodity", "hidClassify=t&" + values));
            Assert.Equal("ok", add("selClassify=0&texName=女装&selIrrigationDitch=C001"));
            // The same name in a different channel is still refused, so names are unique across
            // channels.
            Assert.Equal("repeat", add("selClassify=0&texName=女装&selIrrigationDitch=C002"));
            Assert.Equal("ok", add("selClassify=1&texName=裙&selIrrigationDitch=C001"));
            // Puts product 9 into category 2, the child added just before.
            Database.Execute("INSERT INTO V5ESB_Product_Product (ID, Name) VALUES (9, '衬衫'); INSERT INTO V5ESB_Product_ProductInCategory VALUES (9, 2, 'C001')");
            // A category holding products takes no children, and the add answers "no".
            Assert.Equal("no", add("selClassify=2&texName=长裙&selIrrigationDitch=C001"));
            Assert.Equal("repeat", Run(new CommodityController(), "UpdataCommodity", "editCategoryId=2&edittexName=女装"));
            Assert.Equal("ok", Run(new CommodityController(), "UpdataCommodity", "editCategoryId=2&edittexName=短裙&edithidIrrigationDitch=C001"));

            // Child categories are listed after their parent with a "--" prefix on the name.
            Assert.Equal("{\"list\":[{\"value\":1,\"text\":\"女装\",\"Code\":\"C001\"},{\"value\":2,\"text\":\"--短裙\",\"Code\":\"C001\"}]}", Run(new CommodityController(), "GetCommodity"));
            Assert.DoesNotContain("PLATFORM", Run(new CommodityController(), "GetOpened"));
            var list = (PartialViewResult)Invoke(new CommodityController(), "CategoryList", "CategoryPageIndex=1&groups=AppCode-C002", "GET");
            // The C002 channel has no categories.
            Assert.Equal(0, list.ViewData["count_irrigation"]);
            // The first classify entry counts the two categories of its channel.
            Assert.Equal(2, ((List<Classify>)Page(new CommodityController(), "CommodityClassify")["GetOpenedOrSum"])[0].Count);

            // Deleting parent 1 answers "2". The next check finds no category and no product link
            // left, so the child and its product links go too.
            Assert.Equal("2", Run(new CommodityController(), "DeleteClassigy", "ID=1"));
            Assert.Equal("0", Scalar("SELECT (SELECT COUNT(*) FROM V5ESB_Product_ProductCategory) + (SELECT COUNT(*) FROM V5ESB_Product_ProductInCategory)"));
            // The category is already gone, so a bulk delete of it answers "no".
            Assert.Equal("no", Run(new CommodityController(), "AllDeleteClassigy", "srt=[\"1\"]"));
        }

        [Fact]
        public void CommissionRatesAreListedCountedChangedAndRead()
        {
            Database.Execute("INSERT INTO V5ESB_Product_ProductCategory (ID, ChannelCode, Name) VALUES (1, 'C001', '甲'), (2, 'C002', '乙'), (3, 'C002', '丙')");
            // Srt is a JSON array of category ID strings; categories 1 and 2 both get the two
            // rates.
            Assert.Equal("ok", Text(Invoke(new CommodityController(), "ModifyCommissionRate", "Srt=[\"1\",\"2\"]&CommissionRate=0.1&NextCommissionRate=0.05")));
            Assert.Contains("\"CommissionRate\":0.1,\"NextCommissionRate\":0.05", Run(new CommodityController(), "GetCommissionRate", "id=2", "GET"));
            // Reading an unknown ID returns an empty body rather than an error.
            Assert.Equal("", Run(new CommodityController(), "GetCommissionRate", "id=9", "GET"));

            // Two categories match CommissionRate > 0. With one row per page, page 2 holds the
            // second one, and QianBu also reports 2.
            var grid = (PartialViewResult)Invoke(new CommodityController(), "GetCommissionRatioList", "CurrentPageIndex=2&PageSize=1&Where=CommissionRate > 0&Groups=Tab-q1", "GET");
            var page = (PagedList<ProductCategory>)grid.Model;
            Assert.Equal(new object[] { 2, 2, 2, "乙" }, new object[] { grid.ViewData["QianBu"], page.TotalRecords, page.CurrentPageIndex, page.DataSource.Single().Name });
        }

        [Fact]
        public void ItemGroupsListEditAndSaveTheirProductsAndThePickerSearches()
        {
            // Shirt 7 is published to the distribution channel C002; trousers 8 are there, off sale.
            Database.Execute("INSERT INTO V5ESB_Product_Product (ID, Name, OuterCode, SalesPrice) VALUES (7, '衬衫', 'S-7', 10), (8, '裤子', 'K-8', 10);"
                + "INSERT INTO V5ESB_Product_ProductDetail (ID, ProductID, SalesPrice) VALUES (70, 7, 10);"
                + "INSERT INTO V5ESB_Product_ItemInChannel (ProductID, ChannelCode, Status) VALUES (8, 'C002', 0)");
            const string ok = "{\"Code\":\"0\",\"Message\":\"\"}";
            // Publishes product 7 to channel C002 at rate 1, which makes it findable by the picker
            // below.
            Assert.Equal(ok, Run(new ProductController(), "PublishProductForAdd", "setOnSaleRequestStr={\"MultiProductID\":[7],\"ChannelPriceRates\":[{\"ChannelCode\":\"C002\",\"Rate\":1}]}"));
            Assert.Equal(2, ((List<SysGroup>)Page(new ItemGroupController(), "ItemGroupList")["SysGroups"]).Count);
            Assert.Equal("主推", Page(new ItemGroupController(), "ItemGroupEdit", "SysGroupID=1")["SysGroupName"]);
            // Editing without SysGroupID answers "error".
            Assert.Equal("error", Run(new ItemGroupController(), "ItemGroupEdit", "", "GET"));

            // sendDatas holds productID|value pairs separated by commas.
            Assert.Equal("ok", Run(new ItemGroupController(), "ItemGroupEdit", "SysGroupID=1&sendDatas=7|3,8|1"));
            Assert.Equal("ok", Run(new ItemGroupController(), "ItemGroupEdit", "SysGroupID=1&sendDatas=7|5,8|-1"));
            // The second save replaced the first. Product 7 now has value 5, and the pair with -1
            // left no row for product 8.
            Assert.Equal("7,5,admin", Scalar("SELECT group_concat(ProductID || ',' || Value || ',' || CreatedBy) FROM V5ESB_DRP_ItemGroup"));

            var found = (PartialViewResult)Invoke(new ItemGroupController(), "GetItemGroupView", "categoryID=商品分类&txtSearch=衬衫");
            Assert.Equal("衬衫", ((PagedList<MetaData.Product.Model.Product>)found.Model).DataSource.Single().Name);
            // The outer code K-8 matches product 8, but that product is off sale in the channel,
            // so nothing is found.
            Assert.Empty(((PagedList<MetaData.Product.Model.Product>)((PartialViewResult)Invoke(new ItemGroupController(), "GetItemGroupView", "categoryID=商品分类&txtSearch=K-8")).Model).DataSource);
            // The search box's placeholder text counts as no search and answers "no result".
            Assert.Equal("no result", Run(new ItemGroupController(), "GetItemGroupView", "categoryID=商品分类&txtSearch=请输入商品名称或商家编码"));

            Assert.Equal(ok, Run(new ProductController(), "PublishToSingleChannel", "channelItemViewObjStr={\"ChannelItem\":{\"ProductID\":7,\"ChannelCode\":\"C002\",\"SalesPrice\":12}}"
                + "&destributionPriceStr={\"Prices\":{\"70\":8.5}}&productInCategoryCategoryIDsStr=[]"));
            // The channel item takes sales price 12, and detail 70 gets distribution price 8.5
            // from the Prices map keyed by detail ID.
            Assert.Equal("12,8.5", Scalar("SELECT i.SalesPrice || ',' || p.SalesPrice FROM V5ESB_Product_ItemInChannel i, V5ESB_Product_ProductInChannel p WHERE i.ProductID = 7 AND p.ProductDetailID = 70"));
        }

        [Fact]
        public void CarouselImagesAreAddedChangedAndRemovedAndUploadsAreChecked()
        {
            Assert.Equal("首页轮播", ((List<SysGroup>)Page(new ImageGroupController(), "ImageGroupList", "appCode=C001")["SysGroups"]).Single().Name);
            // Each entity carries an action: A adds, M modifies and D deletes. sort is the order
            // and the element text is the image URL.
            string add = "<values><entity action=\"A\" sort=\"1\" linkUrl=\"http://a/1\">/1.jpg</entity><entity action=\"A\" sort=\"2\">/2.jpg</entity></values>";
            Assert.Equal("ok", Run(new ImageGroupController(), "ImageGroupEdit", "SysGroupID=3&sendDatas=" + HttpUtility.UrlEncode(add)));
            // Part of the markup is HTML-escaped as &lt;, and the save is still expected to
            // succeed and apply both entities.
            string change = "&lt;values><entity action=\"M\" id=\"1\" sort=\"3\" linkUrl=\"http://b\">/3.jpg&lt;/entity>&lt;entity action=\"D\" id=\"2\" />&lt;/values>";
            Assert.Equal("ok", Run(new ImageGroupController(), "ImageGroupEdit", "SysGroupID=3&sendDatas=" + HttpUtility.UrlEncode(change)));
            var images = (List<ImageGroup>)Page(new ImageGroupController(), "ImageGroupEdit")["imageGroups"];
            // Image 2 was deleted, and image 1 now has the modified URL, link and sort order.
            Assert.Equal(new object[] { "/3.jpg", "http://b", 3 }, new object[] { images.Single().ImageUrl, images.Single().Hyperlink, images.Single().SortOrder });

            // 102401 is one byte over 100 × 1024, the smallest size the 100 KB limit rejects.
            Assert.Equal("图片大小不能超过100KB", Upload(new ImageGroupController(), "a.png", 102401));
            Assert.Equal("图片类型只能为gif,png,jpg,jpeg", Upload(new ImageGroupController(), "a.bmp", 10));
            // Exactly 102400 bytes passes. The upper-case extension is accepted too, and the file
            // lands under the temp directory's UploadFile/ImageGroup folder.
            Assert.True(File.Exists(Path.Combine(Path.GetTempPath(), "UploadFile/ImageGroup/", Upload(new ImageGroupController(), "a.JPG", 102400))));
        }

        [Fact]
        public void BrandArticlesAreAddedEditedAndDeletedWithTheirGroupAndLogo()
        {
            Assert.Equal("ok", Run(new BrandSettingController(), "AddBrandSetting", "appCode=C001&brandName=甲&imgUrl=../../UploadFile/BandSetting/a.png&content=介绍"));
            // The new brand article is expected to get ID 2, because article 1 is the column
            // article edited in another test.
            Assert.Equal(2, ((List<ArticleGroup>)Page(new BrandSettingController(), "BrandSettingList", "appCode=C001")["articleGroups"]).Single().ArticleID);
            // The stored "../../UploadFile/..." URL is shown with its leading "../.." removed.
            Assert.Equal("/UploadFile/BandSetting/a.png", Page(new BrandSettingController(), "BrandSettingEdit", "articleID=2")["imgUrl"]);
            Assert.Equal("ok", Run(new BrandSettingController(), "BrandSettingEdit", "articleID=2&brandName=乙&imgUrl=/b.png&content=新"));
            // Renaming the brand updates the title on the article, its article group and its image
            // row, and the image row takes the new URL.
            Assert.Equal("乙,乙,乙,/b.png", Scalar("SELECT a.Title || ',' || g.Title || ',' || i.Title || ',' || i.ImageUrl FROM V5ESB_DRP_Article a, V5ESB_DRP_ArticleGroup g, V5ESB_DRP_ImageGroup i WHERE a.ID = 2"));

            Assert.Equal("ok", Run(new BrandSettingController(), "AddBrandSetting", "appCode=C001&brandName=丙&imgUrl=/c.png&content="));
            Assert.Equal("ok", Run(new BrandSettingController(), "DeleteBrandSetting", "articleID=2&IDs=3"));
            // Deleting articles 2 and 3 leaves only the column article and removes every article
            // group and image row.
            Assert.Equal("1,0,0", Scalar("SELECT (SELECT COUNT(*) FROM V5ESB_DRP_Article) || ',' || (SELECT COUNT(*) FROM V5ESB_DRP_ArticleGroup) || ',' || (SELECT COUNT(*) FROM V5ESB_DRP_ImageGroup)"));
            Assert.Equal("error", Run(new BrandSettingController(), "DeleteBrandSetting"));
            Assert.Equal("图片大小不能超过500KB", Upload(new BrandSettingController(), "a.gif", 512001));
            // 512000 bytes, exactly 500 × 1024, is accepted, and the stored name keeps the .gif
            // extension.
            Assert.EndsWith(".gif", Upload(new BrandSettingController(), "a.gif", 512000));
        }

        [Fact]
        public void TheColumnArticleIsOpenedAndSaved()
        {
            Assert.Equal("专栏", Page(new ArticleGroupController(), "ArticleGroupEdit")["title"]);
            Assert.Equal("ok", Run(new ArticleGroupController(), "ArticleGroupEdit", "articleID=1&title=本周&content=<b>新</b>"));
            // HTML in the content is stored as posted, which the FormCollection binder set up in
            // the constructor makes possible.
            Assert.Equal("本周,<b>新</b>,admin", Scalar("SELECT Title || ',' || Content || ',' || ModifiedBy FROM V5ESB_DRP_Article WHERE ID = 1"));
        }

        [Fact]
        public void HelpCategoriesAndArticlesAreEditedListedAndDeleted()
        {
            Func<string, string> groups = values => Run(new HelpCenterController(), "HelpCenterGroupEdit", "appCode=C001&delSendDatas=[]&" + values);
            // checkRepeatDatas lists the names joined by |. eidtorAddSendDatas lists name_id
            // pairs, where -1 marks a new category; the two new ones are expected to get IDs 6 and
            // 7.
            Assert.Equal("ok", groups("checkRepeatDatas=付款|配送&eidtorAddSendDatas=付款_-1|配送_-1"));
            Assert.Equal("repeat", groups("checkRepeatDatas=付款|付款&eidtorAddSendDatas=付款_6|付款_-1"));
            // The "no data" placeholder in both fields answers "no datas".
            Assert.Equal("no datas", groups("checkRepeatDatas=no data&eidtorAddSendDatas=no data"));
            // Deletes category 6, adds a new one and renames 7 in one save, leaving the two names
            // checked below.
            Assert.Equal("ok", Run(new HelpCenterController(), "HelpCenterGroupEdit", "appCode=C001&delSendDatas=[6]&checkRepeatDatas=送货|退货&eidtorAddSendDatas=退货_-1|送货_7"));
            var edits = (List<SysGroup>)Page(new HelpCenterController(), "HelpCenterGroupEdit", "appCode=C001")["sysGroups"];
            Assert.Equal("送货,退货", string.Join(",", edits.Select(g => g.Name)));

            Assert.Equal("ok", Run(new HelpCenterController(), "AddHelpCenter", "title=怎么退&content=c&sortOrder=2&sysGroupID=8"));
            Assert.Equal("ok", Run(new HelpCenterController(), "AddHelpCenter", "title=多久到&content=c&sysGroupID=7"));
            // An article without a category is refused with "error".
            Assert.Equal("error", Run(new HelpCenterController(), "AddHelpCenter", "title=无分类"));
            Assert.Equal("ok", Run(new HelpCenterController(), "EditHelpCenter", "articleID=3&title=几天到&content=d&sortOrder=5"));
            Assert.Equal(5, Page(new HelpCenterController(), "EditHelpCenter", "articleID=3")["sortOrder"]);

            var list = Page(new HelpCenterController(), "HelpCenterList", "appCode=C001");
            // returnStrs pairs each category ID with its article count, joined by |: categories 7
            // and 8 hold one article each.
            Assert.Equal(new object[] { 2, "7,1|8,1" }, new object[] { list["AllCount"], list["returnStrs"] });
            var grid = (PagedList<HelpDoc>)((PartialViewResult)Invoke(new HelpCenterController(), "GetHelperCenterView", "CurrentPageIndex=1&Groups=AppCode-C001", "GET")).Model;
            Assert.Equal(new object[] { 1, 2, "几天到" }, new object[] { grid.CurrentPageIndex, grid.TotalRecords, grid.DataSource[0].Title });

            // A single delete takes a plain ID with condiction=single, while the bulk form below
            // takes a JSON array.
            Assert.Equal("ok", Run(new HelpCenterController(), "DeleteHelperCenter", "IDs=2&condiction=single"));
            Assert.Equal("ok", Run(new HelpCenterController(), "DeleteHelperCenter", "IDs=[3]"));
            Assert.Equal("0", Scalar("SELECT COUNT(*) FROM V5ESB_DRP_HelpDoc"));
        }

        [Fact]
        public void PagesOpenForAnUnknownBrandAndAChannelWithoutItsGroups()
        {
            Assert.Equal("ok", Run(new BrandSettingController(), "AddBrandSetting", "appCode=C001&brandName=甲&imgUrl=/a.png&content=x"));
            // An unknown article ID leaves brandName null instead of failing the page.
            Assert.Null(Page(new BrandSettingController(), "BrandSettingEdit", "articleID=99")["brandName"]);
            Assert.Empty((List<SysGroup>)Page(new HelpCenterController(), "HelpCenterList", "appCode=C002")["sysGroups"]);
            Database.Execute("DELETE FROM V5ESB_DRP_SysGroup WHERE Type = 'P'");
            // With the P-type groups deleted, the image group editor answers "error".
            Assert.Equal("error", Run(new ImageGroupController(), "ImageGroupEdit", "", "GET"));
        }

        [Fact]
        public void ThePickerFindsByCategoryAloneAndByTextAlone()
        {
            Database.Execute("INSERT INTO V5ESB_Product_Product (ID, Name, OuterCode) VALUES (7, '衬衫', 'S-7');"
                + "INSERT INTO V5ESB_Product_ItemInChannel (ProductID, ChannelCode, Status) VALUES (7, 'C002', 1);"
                + "INSERT INTO V5ESB_Product_ProductInCategory VALUES (7, 5, 'C002')");
            Func<string, IList<MetaData.Product.Model.Product>> pick = values => ((PagedList<MetaData.Product.Model.Product>)((PartialViewResult)Invoke(new ItemGroupController(), "GetItemGroupView", values)).Model).DataSource;
            // A category alone finds product 7 through its category link, and its outer code alone
            // finds it as well.
            Assert.Equal("衬衫", pick("categoryID=5&txtSearch=").Single().Name);
            Assert.Equal("衬衫", pick("categoryID=&txtSearch=S-7").Single().Name);
            Assert.Empty(pick("categoryID=6&txtSearch="));
        }

        [Fact]
        public void QrCodesHoldTheFastBuyLinkOnTheOwnShopAndThePrintPageListsSpecs()
        {
            // Asks for the QR code of product detail 7, which the test expects to be returned as a
            // GIF image.
            var gif = Assert.IsType<FileContentResult>(Invoke(new DimensionCodeController(), "GetDimensionCodes", "productDetailID=7", "GET"));
            var expected = new MemoryStream();
            // The expected image comes from the same encoder at scale 4, so byte equality pins
            // both the encoded fast-buy link and the encoder settings.
            new QRCodeEncoder { QRCodeScale = 4 }.Encode("http://127.0.0.1:8080/cart.aspx?act=fastbuy&TureProductId=7&BuyNumber=1&Type=1")
                .Save(expected, System.Drawing.Imaging.ImageFormat.Gif);
            Assert.Equal(new object[] { "image/Gif", expected.ToArray() }, new object[] { gif.ContentType, gif.FileContents });
            // A code built from any other link must give different bytes.
            Assert.NotEqual(gif.FileContents, ((FileContentResult)Invoke(new DimensionCodeController(), "GetDimensionCodesByUrl", "linkurl=http://a/", "GET")).FileContents);

            Database.Execute("INSERT INTO V5ESB_Product_Product (ID, Name) VALUES (5, '衬衫');"
                + "INSERT INTO V5ESB_Product_ProductDetail (ID, ProductID, Specification, SalesPrice) VALUES (7, 5, '红色', 9), (8, 5, '蓝色', 9)");
            var print = Page(new DimensionCodeController(), "DimensionCodesPrintPage", "appCode=C001&productIDs=[5]");
            Assert.Equal("衬衫", ((List<ViewModels.WeiXin.ProductInfo>)print["productInfos"]).Single().ProductName);
            // The print page lists both specifications of product 5, by detail ID 7 and 8.
            Assert.Equal(new[] { 7, 8 }, ((List<SpecResult>)print["specResults"]).Select(s => s.ProductDetailID));
            // The same product under channel C002 makes the print page throw.
            Assert.ThrowsAny<Exception>(() => Invoke(new DimensionCodeController(), "DimensionCodesPrintPage", "appCode=C002&productIDs=[5]", "GET"));
        }
    }
}

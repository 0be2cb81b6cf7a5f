/*
 * Tests the WeChat content jobs: menus and their publication, auto-reply rules, functions,
 * materials and uploads, activities, share and poster settings, sales reports, the signed
 * callback, and the test pages. Most checks run controller actions by name through the inherited
 * Run and Do helpers; Invoke is used for weixinController and TestController. The helpers below
 * build the URL-encoded JSON form fields these actions parse. Upload and Callback set SetupRequest
 * and SetupResponse before the call so a mocked posted file, request body or Response.Write can be
 * supplied or captured. Materials, rules and menus are created in order, and later steps use the
 * IDs that order gives them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Mvc;
using MIDENIA.App.BMC.UI.Controllers;
using MIDENIA.App.BMC.UI.ViewModels.WeiXin;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.Logging;
using MIDENIA.Framework.Web.Mvc;
using MIDENIA.MetaData.WeiXin.Messaging;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.MetaData.WeiXin.Report;
using MIDENIA.Portal.WeiXin.Services;
using MIDENIA.Service.Market.Services;
using Moq;
using Newtonsoft.Json;
using Xunit;

namespace MIDENIA.App.BMC.UI.Tests
{
    /// <summary>
    /// The WeChat content jobs: menus (published to the WeChat API stand-in started here), auto-replies, functions,
    /// materials, activities, share text and posters, sales, the WeChat callback and the test pages.
    /// </summary>
    public class WeiXinContentTests : WeiXinHarness
    {
        private static T Model<T>(ActionResult result)
        {
            // Accepts both ViewResult and PartialViewResult, since each derives from
            // ViewResultBase.
            return (T)Assert.IsAssignableFrom<ViewResultBase>(result).Model;
        }

        private static string Json(object value)
        {
            // Serialises with Json.NET and URL-encodes, so the JSON can travel as one form value
            // in the query strings.
            return HttpUtility.UrlEncode(JsonConvert.SerializeObject(value));
        }

        private string AddMaterial(int type, params object[] materials)
        {
            // Every material goes in as a list under materialManageList, so a multi-article
            // material is one call with several entries.
            return Run("AddMaterialManage", "type=" + type + "&materialManage=" + Json(new { materialManageList = materials }));
        }

        private string AddMenu(object menu, string text = null)
        {
            // The Text entry becomes the reply material of a click menu; MaterialPlus is left
            // empty.
            return Run("AddMenus", "weiXinMenuModelString=" + Json(new { menu, materialManage = new[] { new { Text = text } } }) + "&MaterialPlus=");
        }

        private string AddRule(string name, int conditions, int materialID, string keywords = "")
        {
            // Keywords go comma separated in MaterialPlus and are URL-encoded apart from the JSON.
            return Run("ADDAutoReply", "autoresponderSettings=" + Json(new { Name = name, Conditions = conditions, MaterialManageID = materialID }) + "&MaterialPlus=" + HttpUtility.UrlEncode(keywords));
        }

        private string Upload(string action, string name, int size)
        {
            // The mocked file writes size zero bytes when saved, so an accepted upload leaves a
            // real file of that size to check.
            var file = new Mock<HttpPostedFileBase>();
            file.SetupGet(f => f.FileName).Returns(name);
            file.SetupGet(f => f.ContentLength).Returns(size);
            file.Setup(f => f.SaveAs(It.IsAny<string>())).Callback((string path) => File.WriteAllBytes(path, new byte[size]));
            var files = new Mock<HttpFileCollectionBase>();
            files.Setup(f => f[0]).Returns(file.Object);
            // The request is set up only when the action runs, and Files[0] returns the mocked
            // file.
            SetupRequest = request => request.SetupGet(r => r.Files).Returns(files.Object);
            return Run(action);
        }

        [Fact]
        public void MenusAreAddedListedResortedDeletedAndPublishedToWeChat()
        {
            // With no account authorised, publishing fails with the access-token error text.
            Assert.Equal("获取access_token时AppSecret错误，或者access_token无效", Run("UpdateMenuToWeiXin"));
            Assert.Equal("0", AddMenu(new { Name = "商城", ParentID = 0, type = "view", Url = "http://shop/" }));
            Assert.Equal("0", AddMenu(new { Name = "服务", ParentID = 0 }));
            // Menu 3 is a click child of menu 2; its reply text is stored as a material and linked
            // through MaterialManageID.
            Assert.Equal("0", AddMenu(new { Name = "电话", ParentID = 2, type = "click" }, "拨打123"));
            // Input that is not JSON returns the format-error text instead of throwing.
            Assert.Equal("数据格式有误", Run("AddMenus", "weiXinMenuModelString=x"));
            var list = Model<PagedList<WeiXinMenuModel>>(Do("WeiXinMenuListPartial", "", "GET"));
            // Top menus are numbered by position and children as parent.position, so menu 3 under
            // menu 2 reads "2.1".
            Assert.Equal(new[] { "1", "2", "2.1" }, list.DataSource.Select(m => m.Order));
            Assert.Equal("拨打123", new MaterialManageService().GetMaterialManageById(new CreateMenuService().GetMenuByID(3).MaterialManageID.Value).Text);

            // Moving menu 2 to position 1 puts it before the shop menu, in both the parent list
            // and the order string "1,2".
            Assert.Equal("0", Run("EditMenu", "id=2&name=服务中心&sortrder=1"));
            Assert.Equal(new[] { "服务中心", "商城" }, JsonConvert.DeserializeObject<List<Menu>>(Run("GetParentMenu")).Select(m => m.Name));
            Assert.Equal("1,2", Run("GetParentMenuOrder"));
            // Deleting menu 2 while child 3 remains returns "2", and menu 2 is kept until it is
            // deleted together with menu 3.
            Assert.Equal("2", Run("DelMenu", "delIDsStr=[2]"));

            Assert.Equal("OK", Run("Warranty", "appID=wx3c9d2a7e51f80b64&appsecret=5ec8f278444b5768f76adcab6539afb9&token=t1&publicNumber=gh_1"));
            Assert.Equal("ok", Run("UpdateMenuToWeiXin"));
            // The last Kept line is the menu JSON sent to WeChat; the click child carries a
            // generated key beginning MENU_.
            Assert.Contains("{\"name\":\"服务中心\",\"sub_button\":[{\"type\":\"click\",\"name\":\"电话\",\"key\":\"MENU_", File.ReadAllLines(Kept).Last());
            Assert.Equal("0", Run("DelMenu", "delIDsStr=[2,3]"));
            Assert.Equal("商城", new CreateMenuService().GetAllMenuList().Single().Name);
        }

        [Fact]
        public void MovingAMenuShiftsTheSiblingsBetweenAndAMenuWithoutOrderTakesTheNewOne()
        {
            AddMenu(new { Name = "服务", ParentID = 0 });
            foreach (string name in new[] { "a", "b", "c", "d" })
            {
                AddMenu(new { Name = name, ParentID = 1 });
            }
            // Joins each child's name with its SortOrder, so the order and the numbers can be
            // checked in one string.
            Func<string> children = () => string.Concat(new CreateMenuService().GetChildMenuByID(1).Select(m => m.Name + m.SortOrder));
            // Children a to d are menus 2 to 5 with orders 1 to 4. Moving d to 1 shifts a, b and c
            // down one: d1a2b3c4.
            Assert.Equal("0", Run("EditMenu", "id=5&name=d&sortrder=1"));
            Assert.Equal("d1a2b3c4", children());
            // Moving d from 1 to 3 shifts only the siblings between, a and b, back up: a1b2d3c4,
            // and c keeps 4.
            Assert.Equal("0", Run("EditMenu", "id=5&name=d&sortrder=3"));
            Assert.Equal("a1b2d3c4", children());

            Database.Execute("UPDATE V5ESB_WeiXin_Menu SET SortOrder = NULL WHERE ID = 1");
            // A menu with a null SortOrder is given the requested order instead of failing.
            Assert.Equal("0", Run("EditMenu", "id=1&name=服务&sortrder=1"));
            Assert.Equal(1, new CreateMenuService().GetMenuByID(1).SortOrder);
        }

        [Fact]
        public void AutoReplyRulesAreAddedListedEditedAndDeletedWithTheirKeywords()
        {
            AddMaterial(1, new { Text = "欢迎" });
            Assert.Equal("ok", AddRule("关注", 1, 1));
            Assert.Equal("ok", AddRule("新品", 2, 1, "新品,上新"));
            var page = Assert.IsType<PartialViewResult>(Do("GetAutoReply", "AutoReplyIndex=1&Groups=q1", "GET"));
            // With filter q1 both rules are counted and paged, and the keyword rule, the second
            // added, comes first.
            Assert.Equal(new object[] { 2, 2, "新品" }, new object[] { page.ViewData["all"], Model<PagedList<AutoresponderSettings>>(page).TotalRecords, Model<PagedList<AutoresponderSettings>>(page).DataSource[0].Name });

            string redirect = null;
            SetupResponse = response => response.Setup(r => r.Redirect(It.IsAny<string>())).Callback((string url) => redirect = url);
            Do("ADDAutoReply", "type=1&appCode=PLATFORM&MenuCode=1102", "GET");
            // Asking to add a type 1 rule while rule 1 of that type exists redirects to its edit
            // page, keeping appCode and MenuCode.
            Assert.Equal("EditText?appCode=PLATFORM&MenuCode=1102&ID=1&type=1", redirect);

            var edit = Assert.IsType<ViewResult>(Do("EditText", "ID=2&Type=2", "GET"));
            // The rule's keywords come back joined with commas, as they were entered.
            Assert.Equal("新品,上新", edit.ViewData["MaterialPlus"]);
            Assert.Equal("欢迎", Assert.Single(((MIDENIA.Portal.WeiXin.ViewModels.ImageTextSettingsView)edit.ViewData["imageTextSettingsView"]).imageTexts).Text);
            Assert.Equal("ok", Run("UpdateAutoReply", "ID=2&autoresponderSettings=" + Json(new { Name = "春装", Conditions = 2, MaterialManageID = 1 }) + "&MaterialPlus=春装"));
            // Updating replaces the keyword list, leaving only the new keyword.
            Assert.Equal("春装", new MaterialPlusService().GetMaterialPlusByAutoresponderID(2).Single().KeyOrUrl);

            // Deleting a rule also removes its keywords; unparsable input returns Code -1.
            Assert.Equal("{\"Code\":\"0\",\"Message\":\"\"}", Run("ChangeAutoReply", "autoReplyStr=[\"2\"]"));
            Assert.Null(new AutoresponderSettingsService().Get(2));
            Assert.Empty(new MaterialPlusService().GetMaterialPlusByAutoresponderID(2));
            Assert.Contains("\"Code\":\"-1\"", Run("ChangeAutoReply", "autoReplyStr=x"));
        }

        [Fact]
        public void FunctionsArePagedAndClosedFunctionsAreNotOfferedToMenus()
        {
            var table = Assert.IsType<PartialViewResult>(Do("WeiXinFunctionTable", "functionIdex=1&Groups=q1", "GET"));
            Assert.Equal(4, table.ViewData["all"]);
            // true closes the listed functions: of four, closing 1 and 2 leaves two offered to
            // menus, and reopening 1 makes three.
            Assert.Equal("{\"Code\":\"0\",\"Message\":\"\"}", Run("SetEnabled", "funvtionIdStr=[\"1\",\"2\"]&isEnabledOrDisabled=true"));
            Assert.Equal(new[] { "砸金蛋", "刮刮乐" }, JsonConvert.DeserializeObject<List<Function>>(Run("GetFunction")).Select(f => f.Name));
            Run("SetEnabled", "funvtionIdStr=[\"1\"]&isEnabledOrDisabled=false");
            Assert.Equal(3, JsonConvert.DeserializeObject<List<Function>>(Run("GetFunction")).Count);
            Assert.Contains("\"Code\":\"-1\"", Run("SetEnabled", "funvtionIdStr=x&isEnabledOrDisabled=false"));
        }

        [Fact]
        public void MaterialsPicturesAndUploadsAreKeptAndArticlesShown()
        {
            Assert.Equal("ok", AddMaterial(1, new { Text = "文字" }));
            // The two-article material takes IDs 2 and 3, so the single-article material added
            // next is ID 4.
            Assert.Equal("ok", AddMaterial(3, new { Title = "首" }, new { Title = "次" }));
            Assert.Equal("ok", AddMaterial(2, new { Title = "单", Abstract = "it's" }));
            var view = Assert.IsType<PartialViewResult>(Do("GetMaterialManage", "materialManageIndex=1&Groups=M,M,d3", "GET"));
            // all counts the multi-article material once (three materials). The d3 tab pages only
            // its head article.
            Assert.Equal(new object[] { 3, 1, 1, 1 }, new[] { view.ViewData["all"], view.ViewData["text"], view.ViewData["OneImageText"], view.ViewData["MoreImageText"] });
            Assert.Equal("首", Model<PagedList<MaterialManage>>(view).DataSource.Single().Title);

            // Entry ID 2 is edited in place and the entries without an ID are saved as new, giving
            // three articles under material 2.
            Assert.Equal("ok", Run("EditMaterialManage", "type=3&materialManage=" + Json(new { materialManageList = new object[] { new { ID = 2, Title = "首2" }, new { Title = "次2" }, new { Title = "三" } } })));
            Assert.Equal(new[] { "首2", "次2", "三" }, new MaterialManageService().GetMaterialList(2).materialManageList.Select(m => m.Title));
            Assert.Equal("ok", Run("EditMaterialManage", "type=2&materialManage=" + Json(new { ID = 4, Title = "单2", Abstract = "it's" })));
            // The edit page reads the material from a single-quoted script string: quotes come escaped, in the abstract as in the text.
            Assert.Contains("\"Abstract\":\"it\\\\\\\"s\"", (string)Assert.IsType<ViewResult>(Do("UpdateMaterialManages", "Id=4", "GET")).ViewData["materialManage"]);

            // The article page returns material 2 and the site URL used to build links.
            var article = Assert.IsType<ViewResult>(Do("WeiXinParticular", "ID=2", "GET"));
            Assert.Equal(new object[] { "首2", "http://127.0.0.1:8080/" }, new[] { ((MaterialManage)article.ViewData["ImageParticular"]).Title, article.ViewData["SiteUrl"] });
            // Deleting material 2 leaves its group with no articles.
            Assert.Equal("ok", Run("AllDelectMaterial", "srt=[\"2\"]"));
            Assert.Empty(new MaterialManageService().GetMaterialList(2).materialManageList);

            Assert.Equal("ok", Run("AddOddImage", "txtName=店招&HidImg=a.png&txtChainedUrl=http://x/&HidDescribe=描述"));
            var picture = Model<PagedList<ImageText>>(Do("GetPictureClassify", "PictureClassifyPageIndex=1", "GET")).DataSource.Single();
            // The picture stores its name, image path and the creating user.
            Assert.Equal(new object[] { "店招", "a.png", "admin" }, new object[] { picture.Name, picture.ImgesUrl, picture.CreatedBy });
            // 600000 bytes is over the 500KB limit, so UploadImage refuses it.
            Assert.Equal("图片大小不能超过500KB", Upload("UploadImage", "a.png", 600000));
            Assert.Equal("图片类型只能为gif,png,jpg,jpeg", Upload("UploadImageNone", "a.txt", 10));
            // UploadImageNone takes upper-case JPG and the same 600000 bytes, and returns the
            // saved file name under the temp UploadFile/WeiXin folder.
            Assert.True(File.Exists(Path.Combine(Path.GetTempPath(), "UploadFile/WeiXin/", Upload("UploadImageNone", "a.JPG", 600000))));
        }

        [Fact]
        public void MaterialListWithoutATypeTabCountsEveryMaterial()
        {
            AddMaterial(1, new { Text = "文字" });
            AddMaterial(2, new { Title = "单" });
            Assert.Equal(2, Model<PagedList<MaterialManage>>(Do("GetMaterialManage", "materialManageIndex=1", "GET")).TotalRecords);
            // An unknown tab filters nothing, just as no Groups at all.
            Assert.Equal(2, Model<PagedList<MaterialManage>>(Do("GetMaterialManage", "materialManageIndex=1&Groups=M,M,x", "GET")).TotalRecords);
        }

        [Fact]
        public void ActivitiesAreAddedWithTheirMaterialChangedStoppedAndDeleted()
        {
            var activity = new { AwardsName = "春季", ActivityTypeName = "大转盘", StartDate = "2020-01-01", FinishDate = "2030-01-01", AwardContentName = "说明" };
            Assert.Equal("ok", Run("AddActivity", "awardReport=" + Json(new { activityAwards = activity, awardList = new[] { new { PrizeName = "手机" } }, activityRule = new[] { new { DrawTime = 2 } } })
                + "&materialManage=" + Json(new { Title = "来抽奖" })));
            // An unparsable award report returns "no".
            Assert.Equal("no", Run("AddActivity", "awardReport=x&materialManage={}"));
            Assert.Equal(1, Model<PagedList<ActivityAwards>>(Do("GetActivity", "activityIndex=1", "GET")).DataSource.Single().MaterialManageID);

            var edit = Assert.IsType<ViewResult>(Do("UpdateActivityControl", "id=1", "GET"));
            Assert.Equal("说明", ((AwardReport)edit.ViewData["awardReport"]).activityAwards.AwardContentName);
            // The JSON handed to the edit page carries AwardContentName empty, while the model
            // keeps the text.
            Assert.Contains("\"AwardContentName\":\"\"", (string)edit.ViewData["awardReportJosn"]);
            Assert.Contains("来抽奖", (string)edit.ViewData["materialManage"]);
            // Award 1 is renamed, the award with ID 0 is added, and an empty rule list removes the
            // saved rule.
            Assert.Equal("ok", Run("UpadateActivity", "awardReport=" + Json(new { activityAwards = new { ID = 1, activity.AwardsName, activity.ActivityTypeName, activity.StartDate, activity.FinishDate, MaterialManageID = 1 },
                awardList = new[] { new { ID = 1, PrizeName = "平板" }, new { ID = 0, PrizeName = "耳机" } }, activityRule = new object[0] }) + "&materialManageJosn={}"));
            Assert.Equal(new[] { "平板", "耳机" }, new AwardService().Filters(a => a.ActivityAwardsID == 1).Select(a => a.PrizeName));
            Assert.Empty(new Repository<ActivityRule>().GetAll());
            // An activity ID that does not exist is refused with "no".
            Assert.Equal("no", Run("UpadateActivity", "awardReport=" + Json(new { activityAwards = new { ID = 9 } }) + "&materialManageJosn={}"));

            Assert.Equal("ok", Run("SetStopActivity", "srt=[\"1\"]"));
            // Stopping sets FinishDate to now or earlier; stopping an already stopped activity
            // returns "no".
            Assert.True(new ActivityAwardsService().Find(a => a.ID == 1).FinishDate <= DateTime.Now);
            Assert.Equal("no", Run("SetStopActivity", "srt=[\"1\"]"));
            Assert.Equal("ok", Run("SetDeteleActivity", "srt=[\"1\"]"));
            // Deleting the activity also deletes its awards.
            Assert.Empty(new Repository<Award>().GetAll());
        }

        [Fact]
        public void ShareTextAccountImagePostersRecruitBannerAndAuditSwitchAreSaved()
        {
            Assert.Equal("保存成功", Run("EditShare", "shareView=" + Json(new { Title = "好店" })));
            // A second save updates the same share text, so the page shows the later title.
            Assert.Equal("保存成功", Run("EditShare", "shareView=" + Json(new { Title = "好店2" })));
            // An unparsable share view returns the save-failed text.
            Assert.Equal("保存失败", Run("EditShare", "shareView=x"));
            var share = Assert.IsType<ViewResult>(Do("Share", "", "GET"));
            Assert.Equal(new object[] { "好店2", "微商城" }, new[] { ((DRPShare)share.ViewData["DrpShare"]).Title, share.ViewData["ShopName"] });
            Assert.Equal("ok", Run("setOneKey", "PublicImgUrl=qr.png"));
            Assert.Equal("qr.png", Assert.IsType<ViewResult>(Do("OneKey", "", "GET")).ViewData["publicImgUrl"]);

            Assert.Equal("ok", Run("SaveSpread", "Desciption=春季&ImgUrl=a.png&ID=0"));
            Assert.Equal("ok", Run("SaveSpread", "Desciption=夏季&ImgUrl=b.png&ID=0"));
            // ID 0 adds a poster, an existing ID edits it and an unknown ID returns "no".
            Assert.Equal("ok", Run("SaveSpread", "Desciption=春季2&ImgUrl=c.png&ID=1"));
            Assert.Equal("no", Run("SaveSpread", "Desciption=x&ImgUrl=x&ID=9"));
            // desc matches part of the description, and an empty desc returns both posters.
            Assert.Equal("c.png", JsonConvert.DeserializeObject<List<FriendsCircle>>(Run("GetFriendView", "desc=春")).Single().CircleImg);
            Assert.Equal(2, JsonConvert.DeserializeObject<List<FriendsCircle>>(Run("GetFriendView", "desc=")).Count);
            Database.Execute("INSERT INTO V5ESB_WeiXin_CustomerFriends (CustomerID, FriendsID) VALUES (1, 1), (2, 2)");
            // Deleting poster 1 also removes the customer link that points at it; the link to
            // poster 2 stays.
            Assert.Equal("ok", Run("DeleteFriendsCircle", "ID=1"));
            Assert.Equal("no", Run("DeleteFriendsCircle", "ID=1"));
            Assert.Equal(2, new Repository<CustomerFriends>().GetAll().Single().FriendsID);
            Assert.Equal("ok", Run("BatchDelRow", "IDs=[2]"));
            Assert.Empty(new Repository<FriendsCircle>().GetAll());

            Assert.Equal("ok", Run("SaveRecruit", "strRecruit=" + Json(new { ImgUrl = "r.png", IsEnable = true })));
            // Saving with an empty image URL keeps the stored image but still updates IsEnable.
            Assert.Equal("ok", Run("SaveRecruit", "strRecruit=" + Json(new { ImgUrl = "", IsEnable = false })));
            var recruit = (Recruit)Assert.IsType<ViewResult>(Do("Recruit", "", "GET")).ViewData["recruit"];
            Assert.Equal(new object[] { "r.png", false }, new object[] { recruit.ImgUrl, recruit.IsEnable });

            Database.Execute("INSERT INTO V5ESB_Market_Opened (Code, Title, TypeID, AuditStatus) VALUES ('C009', '微店', 2, 1)");
            // The audit switch is copied to the AuditStatus of opened channel C009, so turning it
            // off sets that back to 0.
            Assert.Equal("ok", Run("SaveAudit", "NeedExamine=1"));
            Assert.Equal(1, new OpenedService().GetOpenedByCode("C009").AuditStatus);
            Assert.Equal("ok", Run("SaveAudit", "NeedExamine=0"));
            Assert.Equal(0, ((DistributorsAudit)Assert.IsType<ViewResult>(Do("Audit", "", "GET")).ViewData["audit"]).NeedExamine);
            Assert.Equal(0, new OpenedService().GetOpenedByCode("C009").AuditStatus);
        }

        [Fact]
        public void SalesAreRankedAsAskedAndSummedForDistributorsWithCommissionOfSettledOrders()
        {
            Database.Execute("INSERT INTO V5ESB_Order_Order (OrderNumber, Source, Amount, PaymentStatusID, StatusID, DateCreated) VALUES "
                + "('W1', 'C002', 100, 2, 5, @p0), ('W2', 'C002', 50, 2, 8, @p0), ('W3', 'C002', 70, 1, 1, @p0), ('W4', 'C001', 30, 2, 5, @p0)", DateTime.Now.AddSeconds(-1));
            Database.Execute("INSERT INTO V5ESB_Order_OrderProduct (OrderNumber, ProductName, Price, Quantity, CommissionAmount) VALUES "
                + "('W1', '围巾', 50, 2, 5), ('W2', '手套', 25, 2, 3), ('W3', '围巾', 70, 1, 1), ('W4', '围巾', 30, 1, 0)");
            var rank = Model<PagedList<OrderReportProduct>>(Do("GetOrderReportList", "PageIndex=1&PageCount=15&SortColumn=SaleAmount&Direction=asc", "GET"));
            // Sorted ascending by amount: gloves 50 from W2, then scarves 100 from W1 plus 30 from
            // W4, with 2 + 1 = 3 sold. W3, being unpaid, is left out.
            Assert.Equal(new object[] { "手套", 50m, "围巾", 130m, 3 }, new object[] { rank.DataSource[0].ProductName, rank.DataSource[0].SaleAmount, rank.DataSource[1].ProductName, rank.DataSource[1].SaleAmount, rank.DataSource[1].SaleCount });
            Assert.Equal("手套", Model<PagedList<OrderReportProduct>>(Do("GetOrderReportList", "PageIndex=1&PageCount=15&query=手", "GET")).DataSource.Single().ProductName);

            var summary = Assert.IsType<ViewResult>(Do("SalesSummary", "", "GET"));
            var today = ((List<SalesSummaryReport>)summary.ViewData["SalesSummaryReportList"])[0];
            // Today's row counts only the paid C002 orders W1 and W2: 2 orders, 100 + 50 = 150, 2
            // + 2 = 4 items. Commission is 3, from W2 (status 8) alone.
            Assert.Equal(new object[] { 2, 150m, 4, 3m }, new object[] { today.OrderCount, today.AmountCount, today.SaleCount, today.BrokeragCount });
            // The totals add W4 as well: 100 + 50 + 30 = 180.00 and 2 + 2 + 1 = 5.
            Assert.Equal(new object[] { "180.00", "5" }, new[] { summary.ViewData["amountData"], summary.ViewData["productCountData"] });

            Database.Execute("INSERT INTO V5ESB_Product_Product (Name) VALUES ('围巾')");
            Assert.Equal("围巾", ((MIDENIA.MetaData.Product.Model.Product)Assert.IsType<ViewResult>(Do("GetProduct", "ProductId=1", "GET")).ViewData["Product"]).Name);
        }

        private string Callback(string method, string query, string body = "")
        {
            // Collects every Response.Write, so an unanswered call returns an empty string.
            var written = new StringBuilder();
            SetupResponse = response => response.Setup(r => r.Write(It.IsAny<string>())).Callback((string text) => written.Append(text));
            // The body is served as the request input stream, which the callback reads for
            // incoming XML.
            SetupRequest = request => request.SetupGet(r => r.InputStream).Returns(new MemoryStream(Encoding.UTF8.GetBytes(body)));
            Invoke(new weixinController(), "Openweixin", query, method);
            return written.ToString();
        }

        private static string Signed(string token)
        {
            // The hash uses the same scheme as a WeChat server signature: token, timestamp and
            // nonce sorted ordinally, joined, SHA-1 hashed and hex-encoded. With t1 the joined
            // text is "1700000000n1t1", since digits sort before letters.
            byte[] hash = SHA1.Create().ComputeHash(Encoding.ASCII.GetBytes(string.Concat(new[] { token, "1700000000", "n1" }.OrderBy(s => s, StringComparer.Ordinal))));
            return "signature=" + string.Concat(hash.Select(b => b.ToString("x2"))) + "&timestamp=1700000000&nonce=n1";
        }

        private static string Message(string type, string fields)
        {
            // Builds a message sent to account gh_1 by follower o1; fields adds the parts each
            // message type needs.
            return "<xml><ToUserName>gh_1</ToUserName><FromUserName>o1</FromUserName><CreateTime>1</CreateTime><MsgType>" + type + "</MsgType>" + fields + "</xml>";
        }

        [Fact]
        public void CallbackAnswersTheSignedHandshakeAndRepliesToMessagesByTheAutoReplyRules()
        {
            Database.Execute("UPDATE V5ESB_WeiXin_Warranty SET Token = 't1'");
            // With the matching token the handshake echoes echostr; with any other token nothing
            // is written.
            Assert.Equal("hello", Callback("GET", Signed("t1") + "&echostr=hello"));
            Assert.Equal("", Callback("GET", Signed("t2") + "&echostr=hello"));

            AddMaterial(1, new { Text = "欢迎" });
            AddMaterial(1, new { Text = "默认回复" });
            AddMaterial(3, new { Title = "新品", Abstract = "春装", ImgUrl = "a.png" }, new { Title = "二", Url = "http://x/" });
            // Rule 1 answers a follow with material 1, rule 2 answers the keywords with news
            // material 3, and rule 3 is the default reply with material 2.
            AddRule("关注", 1, 1);
            AddRule("新品", 2, 3, "新品,上新");
            AddRule("默认", 3, 2);
            AddMenu(new { Name = "关于", ParentID = 0, type = "click", MaterialManageID = 1 });

            string news = Callback("POST", Signed("t1"), Message("text", "<Content>上新</Content>"));
            // The reply swaps the sender and receiver of the incoming message.
            Assert.Contains("<ToUserName><![CDATA[o1]]></ToUserName><FromUserName><![CDATA[gh_1]]></FromUserName>", news);
            // Each article's image path is prefixed with the site's upload folder, and an article
            // without its own URL links to its article page, ID 3.
            Assert.Contains("<ArticleCount>2</ArticleCount><Articles><item><Title><![CDATA[新品]]></Title><Description><![CDATA[春装]]></Description>"
                + "<PicUrl><![CDATA[http://127.0.0.1:8080/UploadFile/WeiXin/a.png]]></PicUrl><Url><![CDATA[http://127.0.0.1:8080/WeiXinManage/WeiXinParticular?ID=3]]>", news);
            Assert.Contains("<Url><![CDATA[http://x/]]></Url>", news);
            // Text matching no keyword gets the default rule's reply.
            Assert.Contains("<Content><![CDATA[默认回复]]></Content>", Callback("POST", Signed("t1"), Message("text", "<Content>别的</Content>")));
            Assert.Contains("<Content><![CDATA[欢迎]]></Content>", Callback("POST", Signed("t1"), Message("event", "<Event>subscribe</Event><EventKey></EventKey>")));
            string key = new CreateMenuService().GetMenuByID(1).Key;
            // A click on menu 1 is found by its generated key, answered with its material and
            // counted once in ClickTime.
            Assert.Contains("<Content><![CDATA[欢迎]]></Content>", Callback("POST", Signed("t1"), Message("event", "<Event>CLICK</Event><EventKey>" + key + "</EventKey>")));
            Assert.Equal(1, new CreateMenuService().GetMenuByID(1).ClickTime);
            // A bad signature is answered with nothing, even for a keyword that would match.
            Assert.Equal("", Callback("POST", Signed("t2"), Message("text", "<Content>新品</Content>")));
        }

        [Fact]
        public void CallbackRepliesToAnEventWithoutKeyAndAVoiceWithoutRecognition()
        {
            Database.Execute("UPDATE V5ESB_WeiXin_Warranty SET Token = 't1'");
            AddMaterial(1, new { Text = "欢迎" });
            AddMaterial(1, new { Text = "默认回复" });
            AddRule("关注", 1, 1);
            AddRule("默认", 3, 2);
            // A subscribe event with no EventKey element still gets the follow reply.
            Assert.Contains("<Content><![CDATA[欢迎]]></Content>", Callback("POST", Signed("t1"), Message("event", "<Event>subscribe</Event>")));
            // A voice message carrying no Recognition text falls through to the default reply.
            Assert.Contains("<Content><![CDATA[默认回复]]></Content>", Callback("POST", Signed("t1"), Message("voice", "<MediaId>m1</MediaId>")));
        }

        [Fact]
        public void AFollowersSignedTextMessageReachesTheMessageList()
        {
            Database.Execute("UPDATE V5ESB_WeiXin_Warranty SET Token = 't1'; INSERT INTO V5ESB_WeiXin_UserInfo (ID, WeiXinUserName, NickName, WeiXinOpenID) VALUES (5, 'WX5', '小明', 'o1')");
            // The text from follower o1 is stored against user 5, so it shows in today's unreplied
            // messages with that follower's nickname.
            Callback("POST", Signed("t1"), Message("text", "<Content>在吗</Content>"));
            var grid = Assert.IsType<PartialViewResult>(Do("GetMessageManageView", "CurrentPageIndex=1&Groups=Tab-n,Date1", "GET"));
            var message = ((PagedList<MessageManageReport>)grid.Model).DataSource.Single();
            Assert.Equal(new object[] { "在吗", "小明", 5 }, new object[] { message.Content, message.NickName, message.UserInfoID });
        }

        [Fact]
        public void TestPagesRenderCreatePortalWritesTheConfiguredFileAndRepeatedFollowerRequestsAreToldApart()
        {
            Assert.IsType<ViewResult>(Invoke(new TestController(), "TestPrint", "", "GET"));
            Assert.IsType<ViewResult>(Invoke(new TestController(), "UrlDemo", "", "GET"));
            string name = "insert-" + Guid.NewGuid().ToString("N") + ".sql";
            // CreatePortal writes its SQL to the file named by the InsertSqlFile setting; the "~/"
            // path resolves to the temp folder.
            SetAppSetting("InsertSqlFile", "~/" + name);
            Assert.Equal("ok", Text(Invoke(new TestController(), "CreatePortal", "", "GET")));
            string[] script = File.ReadAllLines(Path.Combine(Path.GetTempPath(), name));
            // The file's third and fourth lines are the two template elements, the second placed
            // at OffSetX 460.
            Assert.Equal("INSERT INTO V5ESB_Delivery_TemplateElement(ID,TemplateID,ElementID,OffSetX,OffSetY) VALUES (1,1,1,40,60)", script[2]);
            Assert.Equal("INSERT INTO V5ESB_Delivery_TemplateElement(ID,TemplateID,ElementID,OffSetX,OffSetY) VALUES (2,1,2,460,60)", script[3]);

            Assert.Equal("True", Text(Invoke(new TestController(), "DealUserRepeat", "openID=o1", "GET")));
            // A second request from the same openid straight away is reported False; another
            // openid is reported True.
            Assert.Equal("False", Text(Invoke(new TestController(), "DealUserRepeat", "openID=o1", "GET")));
            Assert.Equal("True", Text(Invoke(new TestController(), "DealUserRepeat", "openID=o2", "GET")));
            ((DealUserRepeat)Session["weiXinUserFlag"]).lastRequestTime = DateTime.Now.AddSeconds(-2);
            // Moving the last request time two seconds back lets the same openid through again.
            Assert.Equal("True", Text(Invoke(new TestController(), "DealUserRepeat", "openID=o2", "GET")));
            Assert.Equal("shit", Text(Invoke(new TestController(), "subPortal", "openID=o3", "GET")));
            // subPortal returns its own text and leaves the session flag holding the openid it was
            // called with.
            Assert.Equal("o3", ((DealUserRepeat)Session["weiXinUserFlag"]).OpenID);
        }
    }
}

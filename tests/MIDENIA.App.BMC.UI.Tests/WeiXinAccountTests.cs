/*
 * Tests the WeChat account jobs: authorising the account, follower import and refresh, follower
 * groups, text messages, the message inbox, the lottery and prize addresses. Each test calls
 * controller actions by name through the inherited Run, Do and Invoke helpers, then checks the
 * returned text or view data and rows read back through the repositories. Most tests begin with
 * Authorise, which imports three followers as users 1 to 3 and customers 1 to 3. The group tests
 * rely on group 1 already existing and on new groups being numbered from 2. Received reads the
 * Kept log to see which openids were sent a given text, and Activity seeds a lottery with plain
 * SQL.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using MIDENIA.App.BMC.UI.Controllers;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.Logging;
using MIDENIA.Framework.Web.Mvc;
using MIDENIA.MetaData.Customer.Model;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.MetaData.WeiXin.Report;
using MIDENIA.Portal.WeiXin.Repositories;
using MIDENIA.Service.Customer.Repositories;
using Moq;
using Xunit;

namespace MIDENIA.App.BMC.UI.Tests
{
    /// <summary>
    /// The WeChat account jobs, against the WeChat API stand-in (stubs/WeiXinApi) started here with its followers.
    /// </summary>
    public class WeiXinAccountTests : WeiXinHarness
    {
        /// <summary>
        /// Account credentials posted by Authorise and compared field by field with the saved
        /// Warranty row after a successful authorisation.
        /// </summary>
        private const string AppID = "wx3c9d2a7e51f80b64";
        private const string Secret = "5ec8f278444b5768f76adcab6539afb9";
        /// <summary>
        /// Openids of the first and second imported followers; Na belongs to user and customer 2,
        /// which the group, reply and lottery tests address by ID.
        /// </summary>
        private const string Ming = "oQ8kVt1hLxR3m9dZ0aB7cW2yF5gE";
        private const string Na = "oQ8kVt6pNs2j4eUqYv0rT8wK1xHc";

        /// <summary>
        /// Posts the four account fields to the Warranty action and returns its text: "OK" on
        /// success, the access-token error text when the secret is refused.
        /// </summary>
        private string Authorise(string secret = Secret)
        {
            return Run("Warranty", "appID=" + AppID + "&appsecret=" + secret + "&token=t1&publicNumber=gh_1");
        }

        /// <summary>
        /// The text messages the stand-in received with this content, by openid.
        /// </summary>
        private static List<string> Received(string content)
        {
            // A missing log gives an empty list rather than an exception. For a matching line the
            // openid starts 9 characters after "touser", past the six letters and the three
            // characters quote, colon, quote. It is read as 28 characters, the length of Ming and
            // Na.
            return (File.Exists(Kept) ? File.ReadAllLines(Kept) : new string[0])
                .Where(l => l.Contains("\"content\":\"" + content + "\"")).Select(l => l.Substring(l.IndexOf("touser") + 9, 28)).ToList();
        }

        private static UserInfo Follower(string openID)
        {
            // Gets the imported follower row for an openid, or null when no row matches.
            return new UserInfoRepository().Find(x => x.WeiXinOpenID == openID);
        }

        [Fact]
        public void AuthorisingSavesTheAccountAndImportsFollowersAsCustomersAndReauthorisingResetsIt()
        {
            // A refused secret fails before any follower is imported, so the user table is still
            // empty afterwards.
            Assert.Equal("获取access_token时AppSecret错误，或者access_token无效", Authorise("wrong"));
            Assert.Null(new UserInfoRepository().Find(x => true));

            Assert.Equal("OK", Authorise());
            Warranty warranty = new Repository<Warranty>().Find(x => true);
            // All four posted fields must come back unchanged, and the token fetched during
            // authorisation must be stored with them.
            Assert.Equal(new[] { AppID, Secret, "t1", "gh_1" }, new[] { warranty.AppID, warranty.AppSecret, warranty.Token, warranty.publicNumber });
            Assert.NotEmpty(warranty.AccessToken);
            var followers = new UserInfoRepository().GetAll().ToList();
            Assert.Equal(new[] { "张小明", "李娜", "王强" }, followers.Select(x => x.NickName));
            // Every imported follower gets a customer row with Source C001 and RoleID 3, linked
            // through CustomerID.
            Assert.All(followers, f => Assert.NotNull(new CustomerRepository().Find(c => c.ID == f.CustomerID && c.Source == "C001" && c.RoleID == 3)));
            Assert.Equal("广州", new UserInfoDetailRepository().Find(x => x.OpenID == Ming).City);

            // Adds a leave message so the next authorisation can be seen to clear it.
            Database.Execute("INSERT INTO V5ESB_WeiXin_LeaveMessage (UserInfoID, Content, IsDel) VALUES (1, 'hi', 0)");
            // Authorising again drops the old messages but does not duplicate anything: followers
            // and customers both stay at three.
            Assert.Equal("OK", Authorise());
            Assert.Null(new LeaveMessageRepository().Find(x => true));
            Assert.Equal(3, new UserInfoRepository().GetAll().Count());
            Assert.Equal(3, new CustomerRepository().GetAll().Count());
        }

        [Fact]
        public void ClearingTheAccountsDataIsNotDoneOnAPlainGet()
        {
            Authorise();
            // With only a GET, action selection finds no ClearDbInfo, so the call throws and the
            // three followers are still there.
            Assert.Contains("no action ClearDbInfo", Assert.ThrowsAny<Exception>(() => Do("ClearDbInfo", "", "GET")).Message);
            Assert.Equal(3, new UserInfoRepository().GetAll().Count());
        }

        [Fact]
        public void FollowersListWithGroupCountsPagesMovesShowsAndRefreshesFromWeChat()
        {
            Authorise();
            Run("AddWeiXinUserGroup", "groupName=VIP");
            // Group 2 is the VIP group just added; users 1 and 2 move into it and user 3 stays in
            // group 1.
            Assert.Equal("ok", Run("AddWeiXinUserToUserGroup", "weiXinUserIDs=[1,2]&userGroupID=2"));

            var list = Assert.IsType<ViewResult>(Do("WeiXinUserManageList", "", "GET"));
            // Counts come as "groupID,count" pairs joined by "|": group 2 with two followers, then
            // group 1 with the one left.
            Assert.Equal("2,2|1,1", list.ViewData["returnStrs"]);
            Assert.Equal(3, list.ViewData["totalCount"]);
            // The Group-2 filter pages only that group's two followers, and the first follower is
            // the last row on the page.
            var page = (PagedList<UserGroupReport>)Assert.IsType<PartialViewResult>(Do("GetUserGroupView", "CurrentPageIndex=1&Groups=Group-2", "GET")).Model;
            Assert.Equal(new object[] { 1, 2, "张小明" }, new object[] { page.CurrentPageIndex, page.TotalRecords, page.DataSource.Last().NickName });

            Assert.Contains("\"City\":\"\\u6DF1\\u5733\"", Run("GetWeiXinUserinfoDetail", "openID=" + Na));
            // Both tables are overwritten so the refresh can be seen restoring the nickname from
            // WeChat in each.
            Database.Execute("UPDATE V5ESB_WeiXin_UserInfo SET NickName = 'x'; UPDATE V5ESB_WeiXin_UserInfoDetail SET NickName = 'x'");
            Assert.Equal("ok", Run("EditUserMessage", "weiXinUserIDs=[2]"));
            Assert.Equal("李娜", Follower(Na).NickName);
            Assert.Equal("李娜", new UserInfoDetailRepository().Find(x => x.OpenID == Na).NickName);
        }

        [Fact]
        public void RefreshingFromWeChatSkipsAFollowerThatIsGone()
        {
            Authorise();
            Database.Execute("UPDATE V5ESB_WeiXin_UserInfo SET NickName = 'x'");
            // User 9 does not exist; it is skipped without failing the call, and user 2 after it
            // is still refreshed.
            Assert.Equal("ok", Run("EditUserMessage", "weiXinUserIDs=[9,2]"));
            Assert.Equal("李娜", Follower(Na).NickName);
        }

        [Fact]
        public void GroupsAreAddedWithoutRepeatsRenamedAndDeletedLeavingTheirFollowersUngrouped()
        {
            Authorise();
            Assert.Equal("ok", Run("AddWeiXinUserGroup", "groupName=VIP"));
            // A second group with the same name is refused with "repeat" and not added.
            Assert.Equal("repeat", Run("AddWeiXinUserGroup", "groupName=VIP"));
            Assert.Equal("ok", Run("AddWeiXinUserGroup", "groupName=老客户"));
            // Renaming to a name another group already has is refused the same way; group 3 is the
            // one added as the second new group.
            Assert.Equal("repeat", Run("WeiXinUserGroupEdit", "userGroupId=3&groupName=VIP"));
            Assert.Equal("ok", Run("WeiXinUserGroupEdit", "userGroupId=3&groupName=回头客"));
            Assert.Equal("回头客", new Repository<UserGroup>().Get(3).GroupName);

            Run("AddWeiXinUserToUserGroup", "weiXinUserIDs=[1]&userGroupID=2");
            // Deleting group 2 leaves its follower with a null UserGroupID; deleting the same
            // group again gives "error".
            Assert.Equal("ok", Run("UserGroupDeleteSingle", "userGroupID=2"));
            Assert.Equal("error", Run("UserGroupDeleteSingle", "userGroupID=2"));
            Assert.Null(Follower(Ming).UserGroupID);
            // The batch removes group 3 but keeps default group 1 and reports "ok but No Del", so
            // only group 1 remains.
            Assert.Equal("ok but No Del", Run("UserGroupDeleteBatch", "userGroupIDs=[1,3]"));
            Assert.Equal(new[] { 1 }, new Repository<UserGroup>().GetAll().Select(g => g.ID));
        }

        [Fact]
        public void TheDefaultGroupIsNotDeletedAlone()
        {
            // No authorisation is needed: group 1 exists from the start, and a single delete of it
            // is refused and leaves the row.
            Assert.Equal("error", Run("UserGroupDeleteSingle", "userGroupID=1"));
            Assert.NotNull(new Repository<UserGroup>().Get(1));
        }

        [Fact]
        public void TextGoesToChosenFollowersToOneAndToWholeGroups()
        {
            Authorise();
            // The content arrives trimmed (Received matches "batch" exactly), and Ming, listed
            // twice, is sent the text only once.
            Assert.Equal("ok", Run("SendBatchMessage", "messageContent= batch &weiXinOpenIDs=[\"" + Ming + "\",\"" + Na + "\",\"" + Ming + "\"]"));
            Assert.Equal(new[] { Ming, Na }, Received("batch"));
            Assert.Equal("ok", Run("SendSingleMessage", "messageContent=single&weiXinOpenID=" + Na));
            Assert.Equal(new[] { Na }, Received("single"));

            Run("AddWeiXinUserGroup", "groupName=VIP");
            Run("AddWeiXinUserToUserGroup", "weiXinUserIDs=[2]&userGroupID=2");
            // A group message reaches only the members of the listed groups; with group 9 empty
            // nothing is sent and the reply names the missing openids.
            Assert.Equal("ok", Run("SendUserGroupMessage", "messageContent=group&userGroupIDs=[2]"));
            Assert.Equal(new[] { Na }, Received("group"));
            Assert.Equal("no weiXinOpenID", Run("SendUserGroupMessage", "messageContent=none&userGroupIDs=[9]"));
        }

        [Fact]
        public void GroupMessagesAreNotSentOnAPlainGet()
        {
            Authorise();
            Run("AddWeiXinUserGroup", "groupName=VIP");
            Run("AddWeiXinUserToUserGroup", "weiXinUserIDs=[2]&userGroupID=2");
            // As with ClearDbInfo, a GET finds no action, and the log shows no "plain" message
            // went out.
            Assert.Contains("no action SendUserGroupMessage", Assert.ThrowsAny<Exception>(() => Do("SendUserGroupMessage", "messageContent=plain&userGroupIDs=[2]", "GET")).Message);
            Assert.Empty(Received("plain"));
        }

        [Fact]
        public void MessagesArePagedWithDayCountsRepliedDeletedAndTheNewestIsKnown()
        {
            Authorise();
            // Seeds messages 1 and 2 dated now (users 1 and 2) and message 3 dated thirty days
            // back; the list reports 3 as the newest ID.
            Database.Execute("INSERT INTO V5ESB_WeiXin_LeaveMessage (UserInfoID, Content, CreateDate, IsDel) VALUES (1, 'a', @p0, 0), (2, 'b', @p0, 0), (1, 'c', @p1, 0)",
                DateTime.Now, DateTime.Now.AddDays(-30));
            Assert.Equal(3, Assert.IsType<ViewResult>(Do("MessageManageList", "", "GET")).ViewData["MaxMessageID"]);

            // Replying to message 2 of user 2 sends the text to that follower's openid.
            Assert.Equal("ok", Run("ReplyMessage", "condiction=single&userInfoIDs=2&leaveMessageIDs=2&textMessage=reply"));
            Assert.Equal(new[] { Na }, Received("reply"));
            var grid = Assert.IsType<PartialViewResult>(Do("GetMessageManageView", "CurrentPageIndex=1&Groups=Tab-n,Date1", "GET"));
            // After the reply, message 2 no longer counts in tab n, leaving one message today (1),
            // none yesterday and one earlier (3). The Date1 page holds only message 1.
            Assert.Equal(new object[] { 1, 0, 1 }, new[] { grid.ViewData["Today"], grid.ViewData["Yesterday"], grid.ViewData["Earlier"] });
            Assert.Equal(new[] { 1 }, ((PagedList<MessageManageReport>)grid.Model).DataSource.Select(m => m.LeaveMessageID));
            var detail = Assert.IsType<ViewResult>(Do("MessageManageDetail", "userInfoID=2", "GET"));
            Assert.Equal("reply", ((List<ReplyMessage>)detail.ViewData["replyMessages"]).Single().Content);
            // The reply detail JSON lists the stored reply, ID 1, under the message it answers.
            Assert.Contains("\"ReplyMessage\":[{\"ID\":1,\"LeaveMessageID\":2", Run("ReturnReplyMsgDetail", "leaveMessageID=2"));

            Assert.Equal("ok", Run("DeleteMessage", "IDs=1&condiction=single"));
            // The batch still succeeds although message 1 is already gone, because message 3 is
            // deleted; repeating it, with nothing left to delete, gives "error".
            Assert.Equal("ok", Run("DeleteMessage", "IDs=[1,3]&condiction=batch"));
            Assert.Equal("error", Run("DeleteMessage", "IDs=[1,3]&condiction=batch"));
            Assert.Equal(1, Assert.IsType<ViewResult>(Do("MessageManageList", "", "GET")).ViewData["TotalCount"]);
            // After the deletes one message remains in the list, but the newest known ID stays 3.
            Assert.Equal("3", Run("ListennerMaxMessageID"));
        }

        /// <summary>
        /// A running big wheel activity with a product first prize (one left) and a coupon second prize.
        /// </summary>
        private static void Activity(int condition = 3, int rule = 0, decimal amount = 0)
        {
            // Activity 1 started yesterday and ends in nine days, so the portal treats it as
            // running.
            Database.Execute("INSERT INTO V5ESB_WeiXin_ActivityAwards (ID, AwardsName, ActivityTypeName, StartDate, FinishDate) VALUES (1, '转盘', '大转盘', @p0, @p1)",
                DateTime.Now.AddDays(-1), DateTime.Now.AddDays(9));
            // The rule's condition, rule and amount come from the parameters. DrawTime 2 gives two
            // chances, which the portal and draw tests count against.
            Database.Execute("INSERT INTO V5ESB_WeiXin_ActivityRule (ActivItyAwardsID, RuleConditionID, RuleID, RuleAmount, DrawTime, Member) VALUES (1, @p0, @p1, @p2, 2, 1)",
                condition, rule, amount);
            // The first prize is product PrizeID 1 with odds '100' and one left. The second is a
            // 20-value coupon, PrizeID 2, with odds '30' and five left; its FinishDate becomes the
            // coupon's expiry date.
            Database.Execute("INSERT INTO V5ESB_WeiXin_Award (ActivityAwardsID, AwardGrade, PrizeID, CommodityName, CommodityPrice, PrizeProbability, LeftAwardsNumber, StartDate, FinishDate) "
                + "VALUES (1, '一等奖', 1, '杯子', 99, '100', 1, '无', '无'), (1, '二等奖', 2, '券', 20, '30', 5, '无', '2030-01-01')");
        }

        [Fact]
        public void LotteryPortalSendsToOAuthOrTheGameCountsDrawsAndAwardsPrizes()
        {
            Authorise();
            Activity();
            var controller = new WeiXinManageController();
            // With no openID the portal writes "no" and redirects to WeChat OAuth. The state
            // parameter carries the portal URL so the flow can come back with an openID.
            Assert.Equal("no", Text(Invoke(controller, "ActivityPortal", "key=BigWheel", "GET")));
            Mock.Get(controller.Response).Verify(r => r.Redirect("https://open.weixin.qq.com/connect/oauth2/authorize?appid=" + AppID
                + "&redirect_uri=http://127.0.0.1:8080/oauth/index.aspx&response_type=code&scope=snsapi_base"
                + "&state=http://127.0.0.1:8080/WeiXinManage/ActivityPortal?key=BigWheel#wechat_redirect"));

            var game = Assert.IsType<ViewResult>(Do("ActivityPortal", "key=BigWheel&openID=" + Na, "GET"));
            // The odds come out as fractions: '100' gives 1 and '30' gives 0.3. drawTimes is the
            // rule's DrawTime.
            Assert.Equal(new object[] { "BigWheel", 2, 1m, 0.3m }, new[] { game.ViewName, game.ViewData["drawTimes"], game.ViewData["firstPrizeProbability"], game.ViewData["secondPrizeProbability"] });
            // ScratchFunny has no activity seeded, so the portal shows the no-activity message.
            Assert.Equal("十分抱歉，暂时没有创建新的活动", Assert.IsType<ViewResult>(Do("ActivityPortal", "key=ScratchFunny&openID=" + Na, "GET")).ViewData["message"]);
            // Each call counts one more draw taken by this follower; once both chances are used,
            // the portal shows the already-played message.
            Assert.Equal("1", Run("DrawTimesDeal", "openID=" + Na + "&activityID=1"));
            Assert.Equal("2", Run("DrawTimesDeal", "openID=" + Na + "&activityID=1"));
            Assert.Equal("您已经参与了，下次再来吧", Assert.IsType<ViewResult>(Do("ActivityPortal", "key=BigWheel&openID=" + Na, "GET")).ViewData["message"]);

            Assert.Equal("product", Run("WinPrizeDeal", "awards=firstAward&openID=" + Na + "&activityID=1"));
            // The single first prize is used up, so a second win reports noRepertory and writes no
            // record.
            Assert.Equal("noRepertory", Run("WinPrizeDeal", "awards=firstAward&openID=" + Na + "&activityID=1"));
            Assert.Equal("恭喜您，获得了一张面值 20 的优惠券！", Run("WinPrizeDeal", "awards=secondAward&openID=" + Na + "&activityID=1"));
            Coupon coupon = new CouponRepository().Find(x => true);
            // The coupon takes the award's price and FinishDate, with RoleID 2 and channel C001.
            Assert.Equal(new object[] { 20m, 2, "C001", new DateTime(2030, 1, 1) }, new object[] { coupon.Amount, coupon.RoleID, coupon.ChannelCode, coupon.DateExpired });
            // Stock drops by one per prize granted: the first prize goes from 1 to 0 and the
            // second from 5 to 4.
            Assert.Equal(new int?[] { 0, 4 }, new Repository<Award>().GetAll().Select(a => a.LeftAwardsNumber));
            Assert.Equal(new[] { "一等奖", "二等奖" }, new AwardRecordRepository().GetAll().Select(r => r.AwardGrade));
        }

        [Fact]
        public void PrizesAreGrantedOnlyForDrawsTakenWithinTheChances()
        {
            Authorise();
            Activity();
            // A win with no draw taken is refused with "error".
            Assert.Equal("error", Run("WinPrizeDeal", "awards=secondAward&openID=" + Na + "&activityID=1"));
            Run("DrawTimesDeal", "openID=" + Na + "&activityID=1");
            Assert.Equal("恭喜您，获得了一张面值 20 的优惠券！", Run("WinPrizeDeal", "awards=secondAward&openID=" + Na + "&activityID=1"));
            // One draw allows one prize, so a second win on the same draw is refused.
            Assert.Equal("error", Run("WinPrizeDeal", "awards=secondAward&openID=" + Na + "&activityID=1"));
            Run("DrawTimesDeal", "openID=" + Na + "&activityID=1");
            Run("DrawTimesDeal", "openID=" + Na + "&activityID=1");
            // Of three draw calls only two count toward the rule's two chances, so two coupons are
            // granted in total.
            Assert.Equal("恭喜您，获得了一张面值 20 的优惠券！", Run("WinPrizeDeal", "awards=secondAward&openID=" + Na + "&activityID=1"));
            Assert.Equal("error", Run("WinPrizeDeal", "awards=secondAward&openID=" + Na + "&activityID=1"));
            Assert.Equal(2, new CouponRepository().GetAll().Count());
        }

        [Fact]
        public void PrizeOddsKeepTheConfiguredPercent()
        {
            // The stored odds are a percentage string, so "30" becomes 0.3.
            Assert.Equal(0.3m, new WeiXinManageController().ConvertToProbability("30"));
        }

        [Fact]
        public void DrawChancesFollowTheTradeRechargeAndMemberRules()
        {
            Authorise();
            // Condition 1, rule 2 and amount 100; start marks the beginning of the window the
            // account entries are counted in.
            Activity(1, 2, 100);
            var controller = new WeiXinManageController();
            int draws, done;
            DateTime start = DateTime.Now.AddDays(-1);
            // Before customer 2 has any account entries the rule grants no chances.
            Assert.False(controller.ActivityRuleLimited(Na, 1, out draws, out done, start));
            // Customer 2 gets entries of 150 and 80 dated now and 500 dated five days back, which
            // falls before start.
            Database.Execute("INSERT INTO V5ESB_Customer_AccountEntry (CustomerID, Amount, TradeDate) VALUES (2, 150, @p0), (2, 80, @p0), (2, 500, @p1)",
                DateTime.Now, DateTime.Now.AddDays(-5));
            Assert.True(controller.ActivityRuleLimited(Na, 1, out draws, out done, start));
            // With those entries rule 2 allows four draws.
            Assert.Equal(4, draws);
            Database.Execute("UPDATE V5ESB_WeiXin_ActivityRule SET RuleID = 1, RuleAmount = 100");
            controller.ActivityRuleLimited(Na, 1, out draws, out done, start);
            // Rule 1 with amount 100 on the same entries allows two draws, and condition 2 gives
            // four again.
            Assert.Equal(2, draws);
            Database.Execute("UPDATE V5ESB_WeiXin_ActivityRule SET RuleConditionID = 2");
            controller.ActivityRuleLimited(Na, 1, out draws, out done, start);
            Assert.Equal(4, draws);
            // An openid with no follower row is not limited and reports false.
            Assert.False(controller.ActivityRuleLimited("unknown", 1, out draws, out done, start));
        }

        [Fact]
        public void PrizeAddressIsFilledChosenAndRemovedAndCopiedOntoTheAwardRecord()
        {
            Authorise();
            Activity();
            Run("DrawTimesDeal", "openID=" + Na + "&activityID=1");
            Run("WinPrizeDeal", "awards=firstAward&openID=" + Na + "&activityID=1");
            // Customer 2 has a prize record but no address yet, so the portal opens the fill-in
            // page for record 1.
            var fill = Assert.IsType<ViewResult>(Do("DeliveryAddressPortal", "openID=" + Na + "&activityType=BigWheel", "GET"));
            Assert.Equal(new object[] { "FillInAddress", 2, 1 }, new[] { fill.ViewName, fill.ViewData["customerID"], fill.ViewData["AwardRecordId"] });
            // The area list is XML with one node per child of the given father ID, each carrying
            // id, name and fathid.
            Assert.Equal("<?xml version=\"1.0\" encoding=\"utf-8\"?><root><node id=\"440100\" name=\"广州市\" fathid=\"440000\"></node>"
                + "<node id=\"440300\" name=\"深圳市\" fathid=\"440000\"></node></root>", Run("GetAreaList", "fatherid=440000"));

            // With an empty type the new address is also copied onto award record 1, and the
            // record moves to state 2.
            Assert.Equal("ok", Run("SaveCustomerAddress", "customerID=2&name=李娜&moblie=138&addressinfo=科技园&areacode=440305&Remark=&type="));
            AwardRecord record = new AwardRecordRepository().Get(1);
            Assert.Equal(new object[] { "李娜", "138", "科技园", 2 }, new object[] { record.Name, record.Moblie, record.AddressInfo, record.AwardState });
            Assert.Equal("440305", new AddressRepository().Get(1).AreaCode);
            // A second address saved with type dse for record 1 becomes the default; the chooser
            // below lists the first as not default.
            Assert.Equal("ok", Run("SaveCustomerAddress", "customerID=2&name=王五&moblie=139&addressinfo=天河&areacode=440106&type=dse&recordID=1"));

            var choose = Assert.IsType<ViewResult>(Do("DeliveryAddressPortal", "openID=" + Na + "&activityType=BigWheel", "GET"));
            Assert.Equal(new[] { false, true }, ((List<Address>)choose.ViewData["addresses"]).Select(a => a.IsDefault));
            // Choosing address 1 makes it the only default and copies its details back onto the
            // award record.
            Assert.Equal("ok", Run("ModifyAddressState", "addressID=1&customerID=2&type=dse&recordID=1"));
            Assert.Equal(new[] { true, false }, new AddressRepository().GetAll().Select(a => a.IsDefault));
            Assert.Equal("科技园", new AwardRecordRepository().Get(1).AddressInfo);
            Assert.Equal("ok", Run("RemoveAddress", "addressID=2&customerID=2"));
            // A removed address cannot be removed again.
            Assert.Equal("error", Run("RemoveAddress", "addressID=2&customerID=2"));
        }

        [Fact]
        public void AnotherCustomersAddressIsNeitherShownNorRemoved()
        {
            Database.Execute("INSERT INTO V5ESB_Customer_Address (CustomerID, Name, AddressInfo, IsDefault) VALUES (2, '李娜', '科技园', 1)");
            // Customer 1 asks for address 1, which belongs to customer 2, so no address is put in
            // the view to edit.
            var fill = Assert.IsType<ViewResult>(Do("FillInAddress", "customerID=1&recordID=0&openID=" + Ming + "&addressid=1", "GET"));
            Assert.Null(fill.ViewData["modifyAddress"]);
            // Removal is refused for a customer who does not own the address and allowed for the
            // owner.
            Assert.Equal("error", Run("RemoveAddress", "addressID=1&customerID=1"));
            Assert.Equal("ok", Run("RemoveAddress", "addressID=1&customerID=2"));
        }

        [Fact]
        public void AddressOfACustomerWithoutAPrizeIsAddedChangedAndChosen()
        {
            Authorise();
            Assert.Equal("ok", Run("SaveCustomerAddress", "customerID=1&name=张小明&moblie=137&addressinfo=天河&areacode=440106&type="));
            // Passing addressID edits address 1 in place instead of adding another.
            Assert.Equal("ok", Run("SaveCustomerAddress", "addressID=1&customerID=1&name=张小明&moblie=137&addressinfo=天河北&areacode=440106&type="));
            Assert.Equal("ok", Run("ModifyAddressState", "addressID=1&customerID=1&type="));
            Assert.Equal("天河北", new AddressRepository().Get(1).AddressInfo);
        }

        [Fact]
        public void PrizeCentrePagesAwardRecordsByStateAndOperationsChangeStateAndRemark()
        {
            Authorise();
            Activity();
            Run("DrawTimesDeal", "openID=" + Na + "&activityID=1");
            Run("DrawTimesDeal", "openID=" + Na + "&activityID=1");
            Run("WinPrizeDeal", "awards=firstAward&openID=" + Na + "&activityID=1");
            Run("WinPrizeDeal", "awards=secondAward&openID=" + Na + "&activityID=1");
            // UpdateAward with CustomerID 2 and ID 1 returns "ok". Afterwards the list counts one
            // prize not given out, and the default page shows only record 1.
            Assert.Equal("ok", Text(Do("UpdateAward", "CustomerID=2&ID=1")));
            Assert.Equal(1, Assert.IsType<ViewResult>(Do("AwardsManageList", "", "GET")).ViewData["NoGiveOut"]);
            var page = (PagedList<AwardsManageView>)Assert.IsType<PartialViewResult>(Do("GetAwardsManageView", "CurrentPageIndex=1", "GET")).Model;
            Assert.Equal(new object[] { 1, "李娜" }, new object[] { page.DataSource.Single().ID, page.DataSource.Single().NickName });

            // The operation sets state 1 and the remark on both records and stamps a give-out
            // date, so the State-1 filter finds both.
            Assert.Equal("ok", Run("AwardsOperation", "awardsRecordIDs=[1,2]&awardState=1&remark=寄出"));
            Assert.Equal(new[] { "寄出", "寄出" }, new AwardRecordRepository().GetAll().Select(r => r.Remark));
            page = (PagedList<AwardsManageView>)Assert.IsType<PartialViewResult>(Do("GetAwardsManageView", "CurrentPageIndex=1&Groups=State-1", "GET")).Model;
            Assert.Equal(2, page.TotalRecords);
            Assert.NotNull(page.DataSource.First().GiveOutAwardDate);
        }
    }
}

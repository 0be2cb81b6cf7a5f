/*
 * Admin actions for the WeiXin back office: listing leave messages with their replies, replying to
 * users, polling for the newest message ID, broadcasting to user groups, maintaining user groups
 * and rendering three prize-draw game pages. Each action builds its own service objects per
 * request, so actions share nothing except what the services persist. Results are either views fed
 * through ViewData or short plain-text status strings such as "ok", "error", "repeat", "no" or "No
 * Del", which the calling page has to compare literally.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using MIDENIA.App.BMC.UI.Infrastructure;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.MetaData.WeiXin.View;
using MIDENIA.Portal.WeiXin.Services;
using MIDENIA.Portal.WeiXin.Services.Interfaces;
using V5ESB.Utilities;

#endregion


namespace MIDENIA.App.BMC.UI.Controllers
{
    public partial class WeiXinManageController : AuthorizedController
    {
        /// <summary>
        /// 留言管理详细页
        /// </summary>
        /// <returns></returns>
        public ActionResult MessageManageDetail()
        {
            // Convert.ToInt32 turns a missing parameter (null) into 0, which matches no user, and
            // throws FormatException for non-numeric text.
            int userInfoID = Convert.ToInt32(Request["userInfoID"]);

            // Only non-deleted report rows are kept; the view reads them under the
            // "LeaveMessage_UserInfos" key.
            LeaveMessage_UserInfoReportService leaveMessageUserService = new LeaveMessage_UserInfoReportService();
            List<LeaveMessage_UserInfoReport> leaveMessage_UserReports =
                leaveMessageUserService.Filter(
                    x => x.UserInfoID == userInfoID && x.IsDel == false).ToList();

            ViewData["LeaveMessage_UserInfos"] = leaveMessage_UserReports;

            // Replies are collected per leave message and flattened into one list, so the view has
            // to match each reply to its message by LeaveMessageID itself.
            IReplyMessageService replyMsgService = new ReplyMessageService();
            List<ReplyMessage> replyMessages = new List<ReplyMessage>();
            foreach (LeaveMessage_UserInfoReport item in leaveMessage_UserReports)
            {
                IQueryable<ReplyMessage> queryResult =
                    replyMsgService.Filter(x => x.LeaveMessageID == item.LeaveMessageID);
                // The null guard skips a message whose filter returns no query object; an empty
                // query simply adds nothing.
                if (queryResult != null)
                {
                    replyMessages.AddRange(queryResult);
                }
            }

            ViewData["replyMessages"] = replyMessages;

            return View();
        }

        /// <summary>
        /// 返回留言回复的明细
        /// </summary>
        /// <returns></returns>
        public ActionResult ReturnReplyMsgDetail()
        {
            // Same lookup as MessageManageDetail, but keyed by a single leave message ID and
            // returned as JSON for an asynchronous caller instead of a view.
            int leaveMessageID = Convert.ToInt32(Request["leaveMessageID"]);

            LeaveMessage_UserInfoReportService leaveMessageUserService = new LeaveMessage_UserInfoReportService();
            List<LeaveMessage_UserInfoReport> leaveMessage_UserReports =
                leaveMessageUserService.Filter(
                    x => x.LeaveMessageID == leaveMessageID && x.IsDel == false).ToList();

            IReplyMessageService replyMsgService = new ReplyMessageService();
            List<ReplyMessage> replyMessages = new List<ReplyMessage>();
            foreach (LeaveMessage_UserInfoReport item in leaveMessage_UserReports)
            {
                IQueryable<ReplyMessage> queryResult =
                    replyMsgService.Filter(x => x.LeaveMessageID == item.LeaveMessageID);
                if (queryResult != null)
                {
                    replyMessages.AddRange(queryResult);
                }
            }

            // The anonymous object's property names, LeaveMessageReport and ReplyMessage, become
            // the JSON keys the client reads.
            var jsonObj = new
                              {
                                  LeaveMessageReport = leaveMessage_UserReports,
                                  ReplyMessage = replyMessages
                              };

            // LitJson serialises the anonymous object and its lists; the text is returned with
            // Content instead of a JsonResult.
            string result = LitJson.JsonMapper.ToJson(jsonObj);

            return Content(result);
        }

        /// <summary>
        /// 回复消息
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult ReplyMessage()
        {
            // userInfoIDs and leaveMessageIDs come in two formats depending on "condiction": a
            // plain integer in single mode, or a JSON integer array otherwise.
            string userInfoIDs = Request["userInfoIDs"];
            string leaveMessageIDs = Request["leaveMessageIDs"];
            string textMessage = Request["textMessage"];

            // An empty user list is rejected before any lookup; leaveMessageIDs and textMessage
            // are not checked here.
            if (string.IsNullOrEmpty(userInfoIDs))
            {
                return Content("error");
            }

            string condiction = Request["condiction"];

            IUserInfoService userService = new UserInfoService();
            List<int> leaveMessageIDList = new List<int>();
            List<string> weiXinOpenIDList = new List<string>();

            // Only the exact string "single" selects one recipient; any other value, including a
            // missing one, takes the batch path.
            if (condiction == "single")
            {
                int userInfoID = Convert.ToInt32(userInfoIDs);

                UserInfo userInfo = userService.Find(x => x.ID == userInfoID);
                // In single mode an unknown user stops the request with "no weiXinOpenID", whereas
                // the batch path below just skips unknown users.
                if (userInfo == null)
                {
                    return Content("no weiXinOpenID");
                }
                weiXinOpenIDList.Add(userInfo.WeiXinOpenID);
                leaveMessageIDList.Add(Convert.ToInt32(leaveMessageIDs));
            }
            else
            {
                // Example: userInfoIDs "[3,3,7]" becomes [3,7] after Distinct; if user 7 does not
                // exist, only user 3's open ID is collected.
                List<int> userInfoIDList = new List<int>();
                userInfoIDList =
                    AppHelper.JsonDeserialize<List<int>>(userInfoIDs).Distinct().ToList();
                foreach (int id in userInfoIDList)
                {
                    UserInfo userInfo = userService.Find(x => x.ID == id);
                    if (userInfo != null)
                    {
                        weiXinOpenIDList.Add(userInfo.WeiXinOpenID);
                    }
                }

                // Leave message IDs are deduplicated separately, so their count need not match the
                // number of open IDs collected.
                leaveMessageIDList =
                    AppHelper.JsonDeserialize<List<int>>(leaveMessageIDs).Distinct().ToList();
            }

            IMessageService msgService = new MessageService();
            // "ok" is returned whether or not any open ID was found; a message is sent only when
            // at least one was.
            if (weiXinOpenIDList.Count() > 0)
            {
                msgService.SendTextMessage(textMessage,
                                                weiXinOpenIDList
                                                , leaveMessageIDList);
                return Content("ok");
            }
            else
            {
                return Content("ok");
            }
        }

        /// <summary>
        /// 监听是否有新的UserInfoID
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult ListennerMaxMessageID()
        {
            // Filter(x => true) selects every leave message, including deleted ones.
            ILeaveMessageService service = new LeaveMessageService();
            IQueryable<LeaveMessage> queryResult = service.Filter(x => true);

            // The Count check comes first because Max over an empty sequence of int throws; an
            // empty table therefore yields the text "no" instead of an ID.
            if (queryResult.Count() > 0)
            {
                int result = queryResult.Max(x => x.ID);
                return Content(result.ToString());
            }

            return Content("no");
        }


        /// <summary>
        /// Loads every user group so the broadcast page can offer them as targets under
        /// "userGroups".
        /// </summary>
        public ActionResult SendUserGroupMessageList()
        {
            IUserGroupService service = new UserGroupService();
            List<UserGroup> userGroup = service.Filter(x => true).ToList();
            ViewData["userGroups"] = userGroup;

            return View();
        }

        /// <summary>
        /// 群发
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult SendUserGroupMessage()
        {
            string userGroupIDs = Request["userGroupIDs"];
            string messageContent = Request["messageContent"];

            #region

            // userGroupIDs is a JSON integer array; Distinct keeps one copy of each ID, e.g.
            // "[2,2,5]" becomes [2,5], so a group is not queried twice.
            List<int> toUserGroupIDs = AppHelper.JsonDeserialize<List<int>>(userGroupIDs).Distinct().ToList();
            IUserInfoService userInfoService = new UserInfoService();
            List<string> weiXinOpenIDs = new List<string>();
            foreach (int userGroupID in toUserGroupIDs)
            {
                // Open IDs are gathered group by group in order; a user is counted once because
                // each user row has a single UserGroupID.
                List<UserInfo> userInfos =
                    userInfoService.Filter(x => x.UserGroupID == userGroupID);

                if (userInfos.Count > 0)
                {
                    foreach (var item in userInfos)
                    {
                        weiXinOpenIDs.Add(item.WeiXinOpenID);
                    }
                }
            }

            // The overload without leave message IDs is used here, as a broadcast does not answer
            // any particular message.
            if (weiXinOpenIDs.Count > 0)
            {
                IMessageService msgService = new MessageService();
                msgService.SendTextMessage(messageContent, weiXinOpenIDs);
            }
            else
            {
                // When the chosen groups contain no users, nothing is sent and "no weiXinOpenID"
                // is returned instead of "ok".
                return Content("no weiXinOpenID");
            }

            #endregion

            return Content("ok");
        }

        /// <summary>
        /// 分组管理
        /// </summary>
        /// <returns></returns>
        public ActionResult UserGroupManageList()
        {
            IUserGroupService service = new UserGroupService();
            // Groups come from a SQL-backed query that returns the joined UserGroup_UserInfo rows;
            // totalCount is simply the number of rows returned.
            List<UserGroup_UserInfo> userGroups = service.GetUserGroupsBySql();

            ViewData["userGroups"] = userGroups;
            ViewData["totalCount"] = userGroups.Count();

            return View();
        }
        /// <summary>
        /// 添加分组页面
        /// </summary>
        /// <returns></returns>
        public ActionResult AddWeiXinUserGroup()
        {
            return View();
        }

        /// <summary>
        /// 添加分组
        /// </summary>
        /// <param name="collection"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult AddWeiXinUserGroup(FormCollection collection)
        {
            // The name is read from the raw request rather than from the posted FormCollection;
            // both expose the same form values.
            string groupName = Request["groupName"];
            IUserGroupService service = new UserGroupService();

            UserGroup userGroup = new UserGroup();

            // Group names must be unique: an exact match on GroupName returns "repeat" and nothing
            // is added.
            var repeat = service.Find(x => x.GroupName == groupName);
            if (repeat != null)
            {
                return Content("repeat");
            }

            userGroup.GroupName = groupName;
            // The signed-in user's code and the current local time are stamped as the last
            // modifier.
            userGroup.ModifyBy = GetCurrentUser().UserCode;
            userGroup.ModifyDate = DateTime.Now;
            // New groups are always created at the top level with ParentID 0.
            userGroup.ParentID = 0; //默认的为0
            service.AddUserGroup(userGroup);

            return Content("ok");
        }

        /// <summary>
        /// 编辑分组页面
        /// </summary>
        /// <returns></returns>
        public ActionResult WeiXinUserGroupEdit()
        {
            IUserGroupService service = new UserGroupService();
            // A missing or unknown ID leaves "userGroup" unset in ViewData, so the edit view has
            // to cope with an absent entry.
            int userGroupId = Convert.ToInt32(Request["userGroupId"]);

            UserGroup userGroup = service.Find(x => x.ID == userGroupId);

            if (userGroup != null)
            {
                ViewData["userGroup"] = userGroup;
            }
            return View();
        }

        /// <summary>
        /// 编辑分组
        /// </summary>
        /// <param name="collection"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult WeiXinUserGroupEdit(FormCollection collection)
        {
            IUserGroupService service = new UserGroupService();
            string groupName = Request["groupName"];
            int userGroupId = Convert.ToInt32(Request["userGroupId"]);

            // The uniqueness check excludes the group being edited, so saving a group under its
            // own current name is allowed.
            var repeat = service.Find(x => x.GroupName == groupName && x.ID != userGroupId);
            if (repeat != null)
            {
                return Content("repeat");
            }

            // Only GroupName is changed on the loaded entity before saving; an ID that no longer
            // exists returns "error".
            UserGroup userGroup = service.Find(x => x.ID == userGroupId);
            if (userGroup != null)
            {
                userGroup.GroupName = groupName;

                service.ModifyUserGroup(userGroup);

                return Content("ok");
            }

            return Content("error");
        }

        /// <summary>
        /// 删除分组单组
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult UserGroupDeleteSingle()
        {
            int userGroupID = Convert.ToInt32(Request["userGroupID"]);

            IUserGroupService service = new UserGroupService();
            UserGroup groupItem = service.Find(x => x.ID == userGroupID);
            List<UserGroup> delItems = new List<UserGroup>();
            // Group 1 is the default group and is refused, as is an ID that no longer exists; both
            // return "error".
            if (groupItem != null && userGroupID != 1) //不能删除默认分组1
            {
                delItems.Add(groupItem);
            }
            else
            {
                return Content("error");
            }

            // RemoveUserGroup takes a list, so the single group is wrapped in one.
            service.RemoveUserGroup(delItems);
            return Content("ok");
        }

        /// <summary>
        /// 删除分组批量
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult UserGroupDeleteBatch()
        {
            IUserGroupService service = new UserGroupService();

            string userGroupIDs = Request["userGroupIDs"];
            // The IDs arrive as a JSON integer array and are used as given, without Distinct.
            List<int> userGroupIDArr = AppHelper.JsonDeserialize<List<int>>(userGroupIDs);

            List<UserGroup> userGroups = new List<UserGroup>();
            bool IsNoDefaultDel = false; //是否包含不能删除的默认分组
            // Each ID is resolved separately; unknown IDs are skipped without error, and ID 1 only
            // sets the flag.
            foreach (int item in userGroupIDArr)
            {
                if (item != 1) //不能删除默认分组1
                {
                    UserGroup groupItem = service.Find(x => x.ID == item);
                    if (groupItem != null)
                    {
                        userGroups.Add(groupItem);
                    }
                }
                else
                {
                    IsNoDefaultDel = true;
                }
            }
            // Example: IDs [1,5,9] where 9 does not exist removes group 5 and returns "ok but No
            // Del"; [1] alone removes nothing and returns "No Del".
            if (userGroups.Count > 0)
            {
                service.RemoveUserGroup(userGroups);

                if (IsNoDefaultDel)
                {
                    return Content("ok but No Del");
                }

                return Content("ok");
            }

            return Content("No Del");
        }

        #region 活动模块

        /// <summary>
        /// 测试活动模块
        /// </summary>
        /// <param name="activityID"></param>
        /// <returns></returns>
        public ActionResult Test(int activityID)
        {
            ViewData["weiXinUserOpenID"] = "oTestOpenId0000000000000000";
            ViewData["drawTimes"] = 66;
            ViewData["spacialPrizeProbability"] = 0;
            ViewData["firstPrizeProbability"] = 6;
            ViewData["secondPrizeProbability"] = 6;
            ViewData["thirdPrizeProbability"] = 6;
            ViewData["finishDate"] = new DateTime(2015, 1, 1);
            ViewData["activityID"] = activityID;

            // The activity record, its award records and its configured awards are loaded by
            // activityID exactly as in the three game actions below.
            IActivityAwardsService service = new ActivityAwardsService();
            ActivityAwards activityAward = service.Find(x => x.ID == activityID);
            ViewData["activityAward"] = activityAward;

            IAwardsManageViewService arService = new AwardsManageViewService();
            List<AwardsManageView> awardRecord =
                arService.Filter(x => x.ActivityID == activityID).ToList();
            ViewData["awardRecords"] = awardRecord;

            IAwardService awardService = new AwardService();
            List<Award> awardsSet = awardService.Filters(x => x.ActivityAwardsID == activityID).ToList();
            ViewData["awardSets"] = awardsSet;
           
            // The logo URL comes from the controller's GetFooterLogo helper here, whereas the game
            // actions receive it as a request parameter.
            ViewData["logoUrl"] = GetFooterLogo();

            return View("BigWheel");
        }

        /// <summary>
        /// 1.砸金蛋
        /// </summary>
        /// <returns></returns>
        [Skip]
        public ActionResult HitGoldenEggs(string weiXinUserOpenID, int drawTime, decimal spacialPrizeProbability, decimal firstPrizeProbability, decimal secondPrizeProbability, decimal thirdPrizeProbability, int activityID, DateTime finishDate, string logoUrl)
        {
            ViewData["weiXinUserOpenID"] = weiXinUserOpenID;
            // The parameter is drawTime but the ViewData key is "drawTimes"; the views read the
            // key, so the two names have to stay as they are.
            ViewData["drawTimes"] = drawTime;
            // The four probabilities are passed through to the view unchanged; no range or sum
            // check is made on them here.
            ViewData["spacialPrizeProbability"] = spacialPrizeProbability;
            ViewData["firstPrizeProbability"] = firstPrizeProbability;
            ViewData["secondPrizeProbability"] = secondPrizeProbability;
            ViewData["thirdPrizeProbability"] = thirdPrizeProbability;
            ViewData["finishDate"] = finishDate;
            ViewData["activityID"] = activityID;


            IActivityAwardsService service = new ActivityAwardsService();
            // ActivityAwards is matched on its own ID, while Award rows are matched on
            // ActivityAwardsID, both using the same activityID value.
            ActivityAwards activityAward = service.Find(x => x.ID == activityID);
            ViewData["activityAward"] = activityAward;

            IAwardsManageViewService arService = new AwardsManageViewService();
            List<AwardsManageView> awardRecord =
                arService.Filter(x => x.ActivityID == activityID).ToList();
            ViewData["awardRecords"] = awardRecord;

            IAwardService awardService = new AwardService();
            List<Award> awardsSet = awardService.Filters(x => x.ActivityAwardsID == activityID).ToList();
            ViewData["awardSets"] = awardsSet;
            ViewData["logoUrl"] = logoUrl;

            // The game actions differ only in the view name they return; the ViewData keys and
            // queries must stay aligned with each view.
            return View("HitGoldenEggs");
        }

        /// <summary>
        /// 2.刮刮乐
        /// </summary>
        /// <returns></returns>
        [Skip]
        public ActionResult ScratchFunny(string weiXinUserOpenID, int drawTime, decimal spacialPrizeProbability, decimal firstPrizeProbability, decimal secondPrizeProbability, decimal thirdPrizeProbability, int activityID, DateTime finishDate, string logoUrl)
        {
            ViewData["weiXinUserOpenID"] = weiXinUserOpenID;
            ViewData["drawTimes"] = drawTime;
            ViewData["spacialPrizeProbability"] = spacialPrizeProbability;
            ViewData["firstPrizeProbability"] = firstPrizeProbability;
            ViewData["secondPrizeProbability"] = secondPrizeProbability;
            ViewData["thirdPrizeProbability"] = thirdPrizeProbability;
            ViewData["finishDate"] = finishDate;
            ViewData["activityID"] = activityID;

            IActivityAwardsService service = new ActivityAwardsService();
            // Find may return null for an unknown activityID, and the null is stored in ViewData
            // unchanged for the view to handle.
            ActivityAwards activityAward = service.Find(x => x.ID == activityID);
            ViewData["activityAward"] = activityAward;

            IAwardsManageViewService arService = new AwardsManageViewService();
            List<AwardsManageView> awardRecord =
                arService.Filter(x => x.ActivityID == activityID).ToList();
            ViewData["awardRecords"] = awardRecord;

            IAwardService awardService = new AwardService();
            List<Award> awardsSet = awardService.Filters(x => x.ActivityAwardsID == activityID).ToList();
            ViewData["awardSets"] = awardsSet;
            ViewData["logoUrl"] = logoUrl;

            // The view name is passed explicitly, so renaming the action alone does not change
            // which view is rendered.
            return View("ScratchFunny");
        }

        /// <summary>
        /// 3.大转盘
        /// </summary>
        /// <returns></returns>
        [Skip]
        public ActionResult BigWheel(string weiXinUserOpenID, int drawTime, decimal spacialPrizeProbability, decimal firstPrizeProbability, decimal secondPrizeProbability, decimal thirdPrizeProbability, int activityID, DateTime finishDate, string logoUrl)
        {
            ViewData["weiXinUserOpenID"] = weiXinUserOpenID;
            ViewData["drawTimes"] = drawTime;
            ViewData["spacialPrizeProbability"] = spacialPrizeProbability;
            ViewData["firstPrizeProbability"] = firstPrizeProbability;
            ViewData["secondPrizeProbability"] = secondPrizeProbability;
            ViewData["thirdPrizeProbability"] = thirdPrizeProbability;
            ViewData["finishDate"] = finishDate;
            ViewData["activityID"] = activityID;

            IActivityAwardsService service = new ActivityAwardsService();
            ActivityAwards activityAward = service.Find(x => x.ID == activityID);
            ViewData["activityAward"] = activityAward;

            IAwardsManageViewService arService = new AwardsManageViewService();
            List<AwardsManageView> awardRecord =
                arService.Filter(x => x.ActivityID == activityID).ToList();
            // Award records come from a view model keyed by ActivityID, so they cover every record
            // of this activity, not just this user's.
            ViewData["awardRecords"] = awardRecord;

            IAwardService awardService = new AwardService();
            List<Award> awardsSet = awardService.Filters(x => x.ActivityAwardsID == activityID).ToList();
            ViewData["awardSets"] = awardsSet;
            ViewData["logoUrl"] = logoUrl;

            // Test and this action share the BigWheel view, so a key added to one must be added to
            // the other as well.
            return View("BigWheel");
        }

        #endregion
    }
}

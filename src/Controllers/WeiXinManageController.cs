/*
 * Runs the admin side of a WeChat official-account link: saving the account's app credentials,
 * importing followers as local users, grouping users, sending them text messages, and listing or
 * deleting the messages they leave. Authorization starts in the Warranty POST action. It checks
 * the credentials by requesting an access token, saves them into the record returned by Find(x =>
 * true), clearing earlier data when re-authorizing, and then calls GetWeiXinUserInfo. That method
 * fetches the follower list and hands the openids to AddCustomer. WeChat errors move around as
 * error-code strings that GetErrorMesgByCode maps to messages, and a result equal to its input is
 * read as "not an error code".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using LitJson;
using MIDENIA.App.BMC.UI.Infrastructure;
using MIDENIA.Framework.Const;
using MIDENIA.Framework.Web.Mvc;
using MIDENIA.MetaData.Customer.Model;
using MIDENIA.MetaData.Market.Model;
using MIDENIA.MetaData.WeiXin.Messaging;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.MetaData.WeiXin.Report;
using MIDENIA.Portal.WeiXin.Services;
using MIDENIA.Portal.WeiXin.Services.Interfaces;
using MIDENIA.Portal.WeiXin.WeiXinCommon;
using MIDENIA.Service.Customer.Services;
using MIDENIA.Service.Customer.Services.Interfaces;
using MIDENIA.Service.Market.Services;
using V5ESB.Utilities;
using IMessageService = MIDENIA.Portal.WeiXin.Services.Interfaces.IMessageService;
using MessageService = MIDENIA.Portal.WeiXin.Services.MessageService;

namespace MIDENIA.App.BMC.UI.Controllers
{
    /// <summary>
    /// 微信营销平台相关商务逻辑
    /// </summary>
    public partial class WeiXinManageController : AuthorizedController
    {
        #region 微信接口账户基础信息设置
        /// <summary>
        /// 微信用户信息
        /// </summary>
        public bool GetWeiXinUserInfo(ref string msg)
        {
            // Returns true when there are no followers or when the import succeeds. On failure it
            // returns false and leaves a readable message in msg.
            INormalService normalService = new NormalService();
            string accessToken = normalService.GetAccessToken();
            Logger.Debug("----------开始获取微信用户信息------------");
            string _url = "https://api.weixin.qq.com/cgi-bin/user/get?access_token=" + accessToken;
            // The reply is either a follower list (total, count, data.openid) or an error object
            // carrying errcode and errmsg.
            JsonData json = normalService.GetWeiXinHttpsResposeJsonData(_url, "POST");
            Logger.Debug("----------当前access_token:" + accessToken + "------------");
            int totalCount = 0;
            try
            {
                // An error object has no "total" key, so this read throws and the catch takes
                // errcode instead.
                totalCount = Convert.ToInt32(json["total"].ToString());
                if (totalCount == 0)
                {
                    // Zero followers means there is nothing to import, which counts as success.
                    return true;
                }
            }
            catch (Exception ex)
            {
                //成错误返回{"errcode":40013,"errmsg":"invalid appid"}
                msg = json["errcode"].ToString();
            }
            WeiXinCommon wxCom = new WeiXinCommon();
            // If the lookup returns something other than msg, msg held a known error code and is
            // replaced by its text. The lookup also runs on whatever msg the caller passed in when
            // no exception occurred.
            string strErr = wxCom.GetErrorMesgByCode(msg);
            if (msg != strErr)
            {
                msg = strErr;
                return false;
            }
            // Imports are refused when the follower total is above 10000.
            if (totalCount > 10000)
            {
                msg = "关注者数量超过上线1000";
                return false;
            }
            int count = Convert.ToInt32(json["count"].ToString());
            // A JSON array of openid strings, one per follower, which AddCustomer walks in order.
            JsonData openIDs = json["data"]["openid"];
            Logger.Debug("------------开始获取微信用户信息 totalCount: " + totalCount);
            return AddCustomer(accessToken, openIDs, ref msg);
        }

        /// <summary>
        /// 添加关注该微信平台的微信用户到微商城平台
        /// </summary>
        public bool AddCustomer(string accessToken, JsonData openIDs, ref string msg)
        {
            // Creates one local UserInfo per openid, saving each as it goes, and saves all detail
            // rows in a single batch after the loop.
            WeiXinCommon wxCom = new WeiXinCommon();
            // Holds the names generated during this call, so names are unique only within one
            // import, not against users already stored.
            List<string> usedNames = new List<string>();
            string name = "";
            string pwd = "";
            int nameLoopTime = 8;
            IOpenedService openedService = new OpenedService();
            // Requires an Opened row with TypeID 1. Without it nothing is imported and msg says
            // so.
            Opened opened = openedService.Find(x => x.TypeID == 1);
            if (opened == null)
            {
                msg = "opened表中数据无typeID=1的";
                return false;
            }
            List<UserInfoDetail> userInfoDetailList = new List<UserInfoDetail>();
            string errcode = "";
            WeiXinUserInfoDetail userInfo = new WeiXinUserInfoDetail();
            IUserInfoService userInfoService = new UserInfoService();
            INormalService normalService = new NormalService();
            IUserInfoDetailService userInfoDetailService = new UserInfoDetailService();
            CreateRandomHelper createRandomHepler = new CreateRandomHelper();
            SecurityDeal securityDeal = new SecurityDeal();
            string customerPwd = "";
            foreach (var item in openIDs)
            {
                string openid = item.ToString();

                // A null result means the profile fetch failed, and errcode is then filled in for
                // the lookup below.
                userInfo = normalService.GetWeiXinUserBaseInfo(accessToken, openid, ref errcode);
                string nickName = "";
                if (userInfo != null)
                {
                    nickName = userInfo.nickname;
                }
                else
                {
                    msg = wxCom.GetErrorMesgByCode(errcode);
                    // Stops at the first failed profile. UserInfo rows added in earlier passes
                    // stay saved, but the detail rows gathered so far are dropped because they are
                    // only saved after the loop.
                    return false;
                }

                name = CreateCustomerName(createRandomHepler, nameLoopTime, usedNames);
                usedNames.Add(name);
                // Waits 100 ms per follower, so importing 1,000 followers adds about 100 seconds.
                System.Threading.Thread.Sleep(TimeSpan.FromMilliseconds(100));
                customerPwd = securityDeal.DESEncryptMethod(pwd);
                UserInfo user = new UserInfo();
                user.CustomerID = 0;
                user.ModifyBy = "";
                user.rowModifiedDate = DateTime.Now;
                user.rowCreatedDate = DateTime.Now;
                user.WeiXinOpenID = openid;
                // The login name is "WX" followed by the random string. For a string of length 8
                // the name has 10 characters.
                user.WeiXinUserName = "WX" + name;
                user.WeiXinUserPwd = customerPwd;
                // New users start as subscribed, in group 1, with zero logins and zero draws.
                user.SubscribeState = true;
                user.LoginTimes = 0;
                user.UserGroupID = 1;
                user.NickName = nickName;
                user.DrawTimes = 0;
                user.DrawDate = Default.DefaultDate; //设置一个初始化时间
                // Saved right away with one call per follower, unlike the detail rows, which wait
                // for the batch.
                userInfoService.AddUserInfo(user);

                //把微信用户详细信息添加到微商城对应表 start//
                UserInfoDetail userInfoDetail = new UserInfoDetail();
                userInfoDetail.City = userInfo.city;
                userInfoDetail.Country = userInfo.country;
                userInfoDetail.HeadImgUrl = userInfo.headimgurl;
                userInfoDetail.Language = userInfo.language;
                userInfoDetail.NickName = userInfo.nickname;
                userInfoDetail.OpenID = userInfo.openid;
                userInfoDetail.Province = userInfo.province;
                userInfoDetail.Sex = userInfo.sex;
                userInfoDetail.Subscribe = userInfo.subscribe;
                // WeChat gives subscribe_time in Unix seconds, and it is converted here to a
                // DateTime.
                DateTime subscribeTime = normalService.ConvertUnixTimeToDateTime(userInfo.subscribe_time);
                userInfoDetail.SubscribeTime = subscribeTime;
                userInfoDetailList.Add(userInfoDetail);
                //把微信用户详细信息添加到微商城对应表end//
            }

            // The batch insert is skipped when no follower was processed.
            if (userInfoDetailList.Count > 0)
            {
                userInfoDetailService.AddUserInfoDetail(userInfoDetailList);
            }

            return true;
        }

        /// <summary>
        /// 创建会员姓名
        /// </summary>
        /// <param name="cRandomHepler">随机数生成器</param>
        /// <param name="nameLoopTime">生成数量</param>
        /// <param name="lists">已生成的姓名列表</param>
        public string CreateCustomerName(CreateRandomHelper cRandomHepler, int nameLoopTime, List<string> lists)
        {
            string name = "";
            // Asks for a random string of length nameLoopTime in NumberEnum mode. AddCustomer
            // passes 8.
            name = cRandomHepler.GetRandomStr(nameLoopTime, Framework.Web.Enum.CreateRandomStrEnum.NumberEnum);
            // On a clash it recurses until it gets a string not in the list. There is no depth
            // limit.
            if (lists.Contains(name))
            {
                name = CreateCustomerName(cRandomHepler, nameLoopTime, lists);
            }
            return name;
        }

        /// <summary>
        /// 微信平台授权页面
        /// </summary>
        public ActionResult Warranty()
        {
            // Shows the authorization form, pre-filled with the saved account and a fresh token.
            OpenedService openService = new OpenedService();
            Opened platform = openService.GetOpenedByCode("PLATFORM");
            IWarrantyService warrantyService = new WarrantyService();
            // If the PLATFORM configuration is missing, the method logs it and falls back to an
            // empty Path, so DrpUrl becomes just "weixin/Openweixin".
            if (platform == null)
            {
                Logger.Debug("--------> V5APP_DRP_Shop 表中没有 微商城的基础数据！！ /WeiXinManage/Warranty");
                platform = new Opened { Path = "" };
            }
            // The configured Path is expected to end in "/". For example, Path "P/" gives
            // "P/weixin/Openweixin".
            string DrpUrl = platform.Path + "weixin/Openweixin";

            ViewData["DrpUrl"] = DrpUrl;
            CreateRandomHelper createRandomHepler = new CreateRandomHelper();
            //生成一个GUID
            string randomGUID = createRandomHepler.GetRandomStr(10, Framework.Web.Enum.CreateRandomStrEnum.GUIDEnum);
            ViewData["Token"] = randomGUID;

            // Takes the first Warranty record for the form, and the view receives null if none
            // exists.
            Warranty warranty = warrantyService.Find(x => true);
            ViewData["warranty"] = warranty;
            return View();
        }

        /// <summary>
        /// 微信平台授权页面
        /// </summary>
        public ActionResult Empower()
        {
            // Works like Warranty but also passes bare domain names for the shop and distribution
            // configurations.
            OpenedService openService = new OpenedService();
            Opened platform = openService.GetOpenedByCode("PLATFORM");//获取商城配置信息
            Opened drpShop = openService.GetOpenedByCode("C001");//获取分销配置信息
            IWarrantyService warrantyService = new WarrantyService();
            if (platform == null)
            {
                Logger.Debug("--------> V5APP_DRP_Shop 表中没有 微商城的基础数据！！ /WeiXinManage/Warranty");
                platform = new Opened { Path = "" };
            }
            string DrpUrl = platform.Path + "weixin/Openweixin";
            ViewData["DrpUrl"] = DrpUrl;
            ViewData["DomainUrl"] = platform.Path.Replace("http://", "").Replace("/", "");
            // The C001 configuration's domain is computed the same way. This line has no fallback
            // like the one for PLATFORM.
            ViewData["drpShopDomainUrl"] = drpShop.Path.Replace("http://", "").Replace("/", "");
            CreateRandomHelper createRandomHepler = new CreateRandomHelper();

            //生成一个GUID
            string randomGUID = createRandomHepler.GetRandomStr(10, Framework.Web.Enum.CreateRandomStrEnum.GUIDEnum);
            ViewData["Token"] = randomGUID;

            Warranty warranty = warrantyService.Find(x => true);
            ViewData["warranty"] = warranty;
            return View();
        }

        /// <summary>
        /// 保存填写的微信账户信息
        /// </summary>
        [HttpPost]
        public ActionResult Warranty(FormCollection collection)
        {
            // Saves submitted credentials only after WeChat accepts them, then starts the follower
            // import.
            Logger.Debug("------------>点击授权了!!");
            INormalService normalService = new NormalService();
            IWarrantyService warrantyService = new WarrantyService();

            string strToken = "";//获取需要验证用的token
            string msg = "";
            string appID = Request["appID"];
            string appsecret = Request["appsecret"];
            string token = Request["token"];
            string publicNumber = Request["publicNumber"];
            // Requesting an access token with the submitted appID and secret is how the
            // credentials are checked.
            strToken = normalService.GetAccessToken(appID, appsecret);
            WeiXinCommon wxCom = new WeiXinCommon();
            msg = wxCom.GetErrorMesgByCode(strToken);
            // A result the error lookup leaves unchanged is treated as a real access token.
            if (msg == strToken)
            {
                Warranty warranty = warrantyService.Find(x => true);
                // An empty stored AccessToken marks the first authorization, and the existing
                // record is then filled in.
                if (string.IsNullOrEmpty(warranty.AccessToken))//第一次授权，相当于添加
                {
                    Logger.Debug("-----------------------第一次授权---------------------------");
                    warranty.AppID = appID;
                    warranty.AppSecret = appsecret;
                    warranty.Token = token.Trim();
                    warranty.AccessToken = strToken;
                    warranty.publicNumber = publicNumber.Trim();
                    //在本地保存AccessToken
                    warrantyService.Modify(warranty);
                }
                else//重新授权
                {
                    Logger.Info("-----------------------重新授权---------------------------");
                    try
                    {
                        //清空数据
                        ClearDbInfo();
                        Logger.Info("-----------------------清空数据成功---------------------------");
                        warranty.AppID = appID;
                        warranty.AppSecret = appsecret;
                        warranty.Token = token.Trim();
                        warranty.AccessToken = strToken.Trim();
                        warranty.publicNumber = publicNumber.Trim();
                        //在本地保存AccessToken
                        warrantyService.Modify(warranty);
                    }
                    catch (Exception ex)
                    {
                        Logger.Debug("-----------------------清空数据错误:" + ex.Message + "---------------------------");
                        return Content("error");
                    }
                }
                string errMsg = "";
                //获取微信用户基本信息
                GetWeiXinUserInfo(ref errMsg);
                return Content("OK");
            }
            else
            {
                // Credentials WeChat rejected: returns the error text for the client to show.
                return Content(msg);
            }
        }
        #endregion

        /// <summary>
        /// 授权帮助文章
        /// </summary>
        public ActionResult WarrantyHelperArticle()
        {
            return View();
        }

        #region 微信用户组管理
        /// <summary>
        /// 微信用户管理主页面
        /// </summary>
        public ActionResult WeiXinUserManageList()
        {
            // Counts registered customers whose Source is "C001".
            ICustomerService customerService = new CustomerService();
            //共获取多少注册用户
            ViewData["Usercount"] = customerService.Filter(x => x.Source == "C001").Count();
            IUserGroupService userGroupService = new UserGroupService();
            //查出所有分组
            List<UserGroup> userGroups = userGroupService.Filter(x => true).OrderByDescending(x => x.ModifyDate).ToList();
            ViewData["userGroups"] = userGroups;

            UserInfoService userInfoService = new UserInfoService();
            string returnStrs = "";
            // Builds "groupID,subscribedCount" pairs joined by "|". Groups 3 with 5 subscribers
            // and 7 with none give "3,5|7,0|" before trimming.
            foreach (var group in userGroups)
            {
                returnStrs += group.ID.ToString() + ",";
                returnStrs += userInfoService.Filter(x => x.UserGroupID == group.ID && x.SubscribeState == true).Count.ToString() + "|";
            }
            if (returnStrs.Length > 0)
            {
                // Drops the trailing "|" and is skipped when there are no groups.
                returnStrs = returnStrs.Substring(0, returnStrs.Length - 1);
            }
            ViewData["returnStrs"] = returnStrs;
            // Ungrouped users are counted whatever their subscribe state, while the total counts
            // subscribed users only.
            ViewData["noGroupingCount"] = userInfoService.Filter(x => x.UserGroupID == null).Count;
            ViewData["totalCount"] = userInfoService.Filter(x => x.SubscribeState == true).Count;
            return View();
        }

        /// <summary>
        /// 获取分组信息
        /// </summary>
        public ActionResult GetUserGroupView(int CurrentPageIndex)
        {
            int totalRecord;
            // Fixed page size of 15 rows.
            int pageNumber = 15;
            string queryStr = Request["Where"];
            string paramStr = Request["Groups"];
            IUserGroupService userGroupService = new UserGroupService();
            var pagedList = new PagedList<UserGroupReport>() { CurrentPageIndex = CurrentPageIndex };
            pagedList.DataSource = userGroupService.GetUserGroupList(queryStr, paramStr, pageNumber, CurrentPageIndex, out totalRecord);
            pagedList.TotalRecords = totalRecord;
            // PagesNumber is set to the number of rows on the current page, not to a page count.
            pagedList.PagesNumber = pagedList.DataSource.Count;
            return PartialView("UserGroupView", pagedList);
        }

        /// <summary>
        /// 添加用户到指定分组
        /// </summary>
        [HttpPost]
        public ActionResult AddWeiXinUserToUserGroup()
        {
            string weiXinUserIDs = Request["weiXinUserIDs"];
            int userGroupID = Convert.ToInt32(Request["userGroupID"]);
            IUserInfoService userInfoService = new UserInfoService();

            // Expects a JSON array of user IDs such as "[3,8]", all of which are moved into the
            // given group.
            List<int> IDs = AppHelper.JsonDeserialize<List<int>>(weiXinUserIDs);
            userInfoService.AddWeiXinUserToUserGroup(IDs, userGroupID);
            return Content("ok");
        }
        #endregion
        #region 群发消息管理
        /// <summary>
        /// 发送群发消息
        /// </summary>
        [HttpPost]
        public ActionResult SendBatchMessage()
        {
            string textMessageInput = Request["messageContent"];
            string weiXinOpenIDs = Request["weiXinOpenIDs"];
            textMessageInput = textMessageInput.Trim();
            // Duplicate openids are removed so each recipient gets the message once.
            List<string> idList = AppHelper.JsonDeserialize<List<string>>(weiXinOpenIDs).Distinct().ToList();
            IMessageService messageService = new MessageService();
            // An empty recipient list sends nothing and answers "error".
            if (idList.Count > 0)
            {
                messageService.SendTextMessage(textMessageInput, idList);
            }
            else
            {
                return Content("error");
            }
            return Content("ok");
        }

        /// <summary>
        /// 单发消息
        /// </summary>
        [HttpPost]
        public ActionResult SendSingleMessage()
        {
            // Wraps the single openid in a one-item list so the batch send call can be reused.
            string textMessageInput = Request["messageContent"];
            string weiXinOpenID = Request["weiXinOpenID"];
            textMessageInput = textMessageInput.Trim();
            List<string> idList = new List<string>();
            idList.Add(weiXinOpenID);
            IMessageService messageService = new MessageService();
            if (idList.Count > 0)
            {
                messageService.SendTextMessage(textMessageInput, idList);
            }
            else
            {
                return Content("error");
            }
            return Content("ok");
        }
        #endregion
        #region 微信用户信息
        public ActionResult WeiXinUserinfoDetail()
        {
            string openID = Request["openID"];
            IUserInfoDetailService detailService = new UserInfoDetailService();
            // Looks up the follower's stored detail by openid, and the view receives null if none
            // matches.
            var userInfo = detailService.Find(x => x.OpenID == openID);
            ViewData["userInfoDetail"] = userInfo;
            return View();
        }

        public ActionResult GetWeiXinUserinfoDetail()
        {
            string openID = Request["openID"];
            IUserInfoDetailService detailService = new UserInfoDetailService();
            var userInfo = detailService.Find(x => x.OpenID == openID);
            // Same lookup as above, returned as JSON text for client scripts.
            string data = JsonMapper.ToJson(userInfo);
            return Content(data);
        }
        #endregion
        #region 消息管理
        /// <summary>
        /// 信息管理主页面
        /// </summary>
        public ActionResult MessageManageList()
        {
            IMessageManageReportService messageManageReportService = new MessageManageReportService();
            //取出所有的人
            List<MessageManageReport> allData = messageManageReportService.Filter(x => x.LeaveMessage_IsDel == false).ToList();
            ViewData["TotalCount"] = allData.Count;
            //取出没有回复的消息数
            List<MessageManageReport> noReplyData = allData.Where(m => (!m.ID.HasValue && m.LeaveMessage_IsDel == false)).ToList();
            ViewData["noReplyMsg"] = noReplyData.Select(m => m.UserInfoID).ToList().Count;
            //取出有回复的消息数
            List<MessageManageReport> hasReplyData = allData.Where(m => (m.ID.HasValue && m.LeaveMessage_IsDel == false)).ToList();
            ViewData["hasReplyMes"] = hasReplyData.Select(m => m.UserInfoID).ToList().Count;
            //查出最大MessageID，做新消息提示用
            ViewData["MaxMessageID"] = allData.Select(x => x.LeaveMessageID).DefaultIfEmpty().Max();
            return View();
        }

        /// <summary>
        /// 获取消息列表
        /// </summary>
        public ActionResult GetMessageManageView(int CurrentPageIndex)
        {
            int totalRecord;
            int pageNumber = 15;
            string queryStr = Request["Where"];
            string paramStr = Request["Groups"];
            ILeaveMessageService messageService = new LeaveMessageService();
            var pagedList = new PagedList<MessageManageReport>() { CurrentPageIndex = CurrentPageIndex };

            // The date-bucket counts are only computed when a Groups parameter is supplied.
            if (!string.IsNullOrEmpty(paramStr))
            {
                // Each count sends the first parsed group followed by a date key from "Date1" to
                // "Date5", joined by a comma, for the bucket named beside it.
                string[] groups = ParseGroups(paramStr);
                //查出今天的消息数
                ViewData["Today"] = messageService.GetQueryCount(queryStr, string.Format("{0},{1}", groups[0], "Date1"));
                //查出昨天的消息数
                ViewData["Yesterday"] = messageService.GetQueryCount(queryStr, string.Format("{0},{1}", groups[0], "Date2"));
                //查出前天的消息数
                ViewData["BeforeThirdDay"] = messageService.GetQueryCount(queryStr, string.Format("{0},{1}", groups[0], "Date3"));
                //查出本周的消息数
                ViewData["ThisWeek"] = messageService.GetQueryCount(queryStr, string.Format("{0},{1}", groups[0], "Date4"));
                //查出更早的消息数
                ViewData["Earlier"] = messageService.GetQueryCount(queryStr, string.Format("{0},{1}", groups[0], "Date5"));
            }

            pagedList.DataSource = messageService.GetMessageManageList(queryStr, paramStr, pageNumber, CurrentPageIndex, out totalRecord);
            pagedList.TotalRecords = totalRecord;
            pagedList.PagesNumber = pagedList.DataSource.Count;
            return PartialView("MessageManageView", pagedList);
        }

        /// <summary>
        /// 删除消息
        /// </summary>
        public ActionResult DeleteMessage()
        {
            string memberIds = Request["IDs"];
            // Without IDs nothing is deleted and "error" is returned.
            if (string.IsNullOrEmpty(memberIds))
            {
                return Content("error");
            }
            string conditiion = Request["condiction"];
            List<int> idList = new List<int>();
            // "single" means IDs is one plain integer, and anything else means a JSON array of
            // integers.
            if (conditiion == "single")
            {
                idList.Add(Convert.ToInt32(memberIds));
            }
            else
            {
                idList = AppHelper.JsonDeserialize<List<int>>(memberIds);
            }
            ILeaveMessageService msgService = new LeaveMessageService();
            int resultRemovedNum = 0;
            if (idList.Count() > 0)
            {
                resultRemovedNum = msgService.RemoveLeaveMessageByIDs(idList);
            }
            // "ok" is returned only when at least one message was removed, so zero removals report
            // "error".
            if (resultRemovedNum > 0)
            {
                return Content("ok");
            }
            else
            {
                return Content("error");
            }
        }
        #endregion
    }
}

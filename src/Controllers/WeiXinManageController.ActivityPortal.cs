/*
 * Serves the prize-draw activity pages for WeChat customers. ActivityPortal resolves the caller's
 * open ID, sending the browser through WeChat OAuth when none is given. It then finds the running
 * activity of the requested game type and asks ActivityRuleLimited how many draws were earned and
 * used. From each grade's remaining stock it builds win probabilities and hands off to the
 * matching game action. WinPrizeDeal, posted after a draw, repeats that rule check, then reduces
 * stock and records the win. DeliveryAddressPortal routes a winner to FillInAddress or
 * ChoiceAddress depending on whether the customer has saved addresses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MIDENIA.Portal.WeiXin.Services;
using MIDENIA.Service.Customer.Services;
using MIDENIA.Service.Customer.Services.Interfaces;
using MIDENIA.MetaData.Customer.Model;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.Portal.WeiXin.Services.Interfaces;
using MIDENIA.Service.Market.Services;
using MIDENIA.MetaData.Market.Model;
using MIDENIA.Framework.Web.Enum;
using MIDENIA.App.BMC.UI.Infrastructure;
  

namespace MIDENIA.App.BMC.UI.Controllers
{
    public partial class WeiXinManageController : AuthorizedController
    {
        /// <summary>
        /// 转盘抽奖
        /// </summary>
        /// <returns></returns>
        [Skip]
        public ActionResult TigerMachine(string weiXinUserOpenID, int drawTime, decimal spacialPrizeProbability, decimal firstPrizeProbability, decimal secondPrizeProbability
            , decimal thirdPrizeProbability, int activityID, DateTime finishDate, string logoUrl)
        {
            // This action only copies its arguments into ViewData for the nine-cell view.
            // ActivityPortal calls it as a plain method, so the probabilities and remaining draw
            // count it computed render in that same request. The draw count is stored under the
            // plural key drawTimes.
            ViewData["weiXinUserOpenID"] = weiXinUserOpenID;
            ViewData["drawTimes"] = drawTime;
            ViewData["spacialPrizeProbability"] = spacialPrizeProbability;
            ViewData["firstPrizeProbability"] = firstPrizeProbability;
            ViewData["secondPrizeProbability"] = secondPrizeProbability;
            ViewData["thirdPrizeProbability"] = thirdPrizeProbability;
            ViewData["finishDate"] = finishDate;
            ViewData["activityID"] = activityID;

            IActivityAwardsService _ActivityAwardService = new ActivityAwardsService();
            // The same activityID keys three lookups: the activity itself, its award view records
            // (matched on ActivityID) and its prize settings (matched on ActivityAwardsID).
            ActivityAwards activityAward = _ActivityAwardService.Find(x => x.ID == activityID);
            ViewData["activityAward"] = activityAward;

            IAwardsManageViewService awardsManageView = new AwardsManageViewService();
            // ToList runs the query here, so the view receives a finished list rather than a
            // deferred query.
            List<AwardsManageView> awardRecords = awardsManageView.Filter(x => x.ActivityID == activityID).ToList();
            ViewData["awardRecords"] = awardRecords;

            IAwardService _AwardService = new AwardService();
            List<Award> awardSets = _AwardService.Filters(x => x.ActivityAwardsID == activityID).ToList();
            ViewData["awardSets"] = awardSets;

            ViewData["logoUrl"] = logoUrl;
            return View("TigerMachine");
        }

        /// <summary>
        /// 活动门户
        /// </summary>
        /// <returns></returns>
        [Skip]
        public ActionResult ActivityPortal()
        {
            // The key value selects the game type (BigWheel, HitGoldenEgg, ScratchFunny or
            // NineCell) and is carried through the OAuth round trip.
            string openID = Request["openID"];
            string actType = Request["key"];
            OpenedService openedService = new OpenedService();
            // The merchant entity's Path is the base both for the OAuth callback page and, further
            // down, for the logo URL.
            Opened merchantEntity = openedService.GetOpenedByCode("C001");
            if (string.IsNullOrEmpty(openID))
            {
                Opened platfromEntity = openedService.GetOpenedByCode("PLATFORM");
                IWarrantyService warrantyService = new WarrantyService();
                // Find(x => true) takes whichever warranty record the service returns first; its
                // AppID identifies the WeChat app in the authorize request.
                Warranty platformWarranty = warrantyService.Find(x => true);
                // backToUrl goes into the OAuth state parameter, which WeChat echoes back to the
                // redirect_uri page together with the code.
                string backToUrl = platfromEntity.Path + "WeiXinManage/ActivityPortal?key=" + actType;
                string url = "https://open.weixin.qq.com/connect/oauth2/authorize?appid=" + platformWarranty.AppID + "&redirect_uri=" + merchantEntity.Path + "oauth/index.aspx&response_type=code&scope=snsapi_base&state=" + backToUrl + "#wechat_redirect";
                // In classic ASP.NET, Response.End ends the response by aborting the thread, so
                // the Content("no") line only satisfies the return type.
                Response.Redirect(url);
                Response.End();
                return Content("no");
            }
            // Only customers registered under the WeChat customer role are accepted; anyone else
            // gets the server error page.
            MIDENIA.MetaData.Customer.Model.Customer customer = _CustomerService.GetCustomerByOpendID(openID, (int)MetaData.Customer.Enums.CustomerRole.微信客户);
            if (customer == null)
            {
                return this.ServerErrorPage();
            }

            #region 尝试读取活动配置

            IActivityAwardsService activityAwardService = new ActivityAwardsService();
            ActivityTypeService typeService = new ActivityTypeService();
            string activityTypeName = "";
            // An unrecognised or missing key leaves activityTypeName empty. The lookup then
            // matches only activities with an empty type name, and even then no dispatch branch
            // below matches, so the request ends at the fallback Content.
            switch (actType)
            {
                case "BigWheel":
                    activityTypeName = "大转盘";
                    break;
                case "HitGoldenEgg":
                    activityTypeName = "砸金蛋";
                    break;
                case "ScratchFunny":
                    activityTypeName = "刮刮乐";
                    break;
                case "NineCell":
                    activityTypeName = "九宫格";
                    break;
                default:
                    break;
            }
            // Only an activity of the chosen type that has already started and not yet finished
            // qualifies; both bounds are strict comparisons with the current time.
            ActivityAwards activityAward = activityAwardService.Find(x => x.StartDate < DateTime.Now && x.FinishDate > DateTime.Now && x.ActivityTypeName == activityTypeName);

            if (activityAward == null)
            {
                return NoDrawChancePage("十分抱歉，暂时没有创建新的活动", openID);
            }
            Logger.Debug("是否有活动----->" + activityAward.ActivityTypeName);
            #endregion

            #region 读取抽奖机会
            //先读取数据抽奖规则 -->得到抽奖机会 -->计算出概率
            int drawTimes = 0;
            int hasDrawTimes = 0;
            // A true result means the customer met the activity rule; drawTimes is the total
            // earned and hasDrawTimes the number already used. Example: 2 draws per qualifying
            // trade with 3 trades gives drawTimes 6. With hasDrawTimes 6 the customer sees the
            // already-participated page; with 4 the game opens with 2 left.
            if (ActivityRuleLimited(openID, activityAward.ID, out drawTimes, out hasDrawTimes, activityAward.StartDate))
            {
                // A rule whose DrawTime is 0 can return true with zero draws, which this check
                // turns away.
                if (drawTimes <= 0)
                {
                    return NoDrawChancePage("十分抱歉，您不满足抽奖条件", openID);
                }
                //计算最终抽奖次数 主活动抽奖次数-已经参与的抽奖次数
                if (hasDrawTimes >= drawTimes)
                {
                    return NoDrawChancePage("您已经参与了，下次再来吧", openID);
                }

            }
            else
            {
                return NoDrawChancePage("十分抱歉，您不满足抽奖条件", openID);
            }



            #endregion

            #region 读取活动信息
            //读取活动信息
            IAwardService awardService = new AwardService();
            // These are all prize settings of the activity, one per grade as configured.
            List<Award> awards = awardService.Filters(x => x.ActivityAwardsID == activityAward.ID).ToList();
            decimal specialPrizeProbability = 0;//特等奖概率
            decimal firstPrizeProbability = 0;//一等奖概率
            decimal secondPrizeProbability = 0;//二等奖概率
            decimal thirdPrizeProbability = 0;//三等奖概率
            // A grade keeps probability 0 unless an award of that grade exists, and if several
            // awards share a grade the last one wins. Stock counts as exhausted only when
            // LeftAwardsNumber has a value of zero or less. A null count takes the else branch and
            // keeps the configured probability converted by ConvertToProbability.
            foreach (Award award in awards)
            {
                //特等奖
                if (award.AwardGrade == "特等奖")
                {
                    if (award.LeftAwardsNumber <= 0 && award.LeftAwardsNumber != null)
                    {
                        //如果没有库存量了，概率为0
                        specialPrizeProbability = 0;
                    }
                    else
                    {
                        //如果有，就使用原有概率
                        specialPrizeProbability = ConvertToProbability(award.PrizeProbability);
                    }
                }
                //一等奖
                else if (award.AwardGrade == "一等奖")
                {
                    if (award.LeftAwardsNumber <= 0 && award.LeftAwardsNumber != null)
                    {
                        firstPrizeProbability = 0;
                    }
                    else
                    {
                        firstPrizeProbability = ConvertToProbability(award.PrizeProbability);
                    }
                }
                //二等奖
                else if (award.AwardGrade == "二等奖")
                {
                    if (award.LeftAwardsNumber <= 0 && award.LeftAwardsNumber != null)
                    {
                        secondPrizeProbability = 0;
                    }
                    else
                    {
                        secondPrizeProbability = ConvertToProbability(award.PrizeProbability);
                    }
                }
                //三等奖
                else if (award.AwardGrade == "三等奖")
                {
                    if (award.LeftAwardsNumber <= 0 && award.LeftAwardsNumber != null)
                    {
                        thirdPrizeProbability = 0;
                    }
                    else
                    {
                        thirdPrizeProbability = ConvertToProbability(award.PrizeProbability);
                    }
                }
            }
            #endregion

            // Built from the merchant Path and passed to every game view.
            string logoUrl = merchantEntity.Path + "images/logo-cop.png";

            //减去已参与的抽奖次数
            drawTimes = drawTimes - hasDrawTimes;

            //应该判断是哪个活动TypeName
            if (activityTypeName == "大转盘")
            {
                // By this point drawTimes holds the remaining draws, earned minus used. It is at
                // least 1, because the checks above returned early whenever hasDrawTimes reached
                // drawTimes.
                Logger.Debug("大转盘活动ID------>" + activityAward.ID);
                // The game actions are called as methods, so their view result is returned from
                // this request with the computed arguments.
                return BigWheel(openID, drawTimes, specialPrizeProbability, firstPrizeProbability, secondPrizeProbability, thirdPrizeProbability
                , activityAward.ID, activityAward.FinishDate, logoUrl);
            }
            else if (activityTypeName == "刮刮乐")
            {
                return ScratchFunny(openID, drawTimes, specialPrizeProbability, firstPrizeProbability, secondPrizeProbability, thirdPrizeProbability
                , activityAward.ID, activityAward.FinishDate, logoUrl);

            }
            else if (activityTypeName == "砸金蛋")
            {
                return HitGoldenEggs(openID, drawTimes, specialPrizeProbability, firstPrizeProbability, secondPrizeProbability, thirdPrizeProbability
                , activityAward.ID, activityAward.FinishDate, logoUrl);
            }


            else if (activityTypeName == "九宫格")
            {
                // The nine-cell game is rendered by TigerMachine.
                return TigerMachine(openID, drawTimes, specialPrizeProbability, firstPrizeProbability, secondPrizeProbability, thirdPrizeProbability
                 , activityAward.ID, activityAward.FinishDate, logoUrl);

            }


            // Reached only when activityTypeName matches none of the four names, that is, when it
            // is empty.
            return Content("异常");

        }

        /// <summary>
        /// 活动规则限制
        /// </summary>
        /// <param name="openID"></param>
        /// <returns></returns>
        public bool ActivityRuleLimited(string openID, int activityID, out int drawTimes, out int hasDrawTimes, DateTime activityStartDate)
        {
            // The parameters are copied into locals that the query lambdas below capture.
            String OpenID = openID;
            int ActivityID = activityID;
            drawTimes = 0;
            //读取已经参与活动的次数
            IDrawRecordService _DrawRecordService = new DrawRecordService();
            // Used draws come from a single DrawRecord per activity and open ID; with no record
            // they count as 0. hasDrawTimes and drawTimes are both assigned before any return,
            // because C# requires out parameters to be set on every path.
            DrawRecord drawRecord = _DrawRecordService.Find(x => x.ActivityID == ActivityID && x.OpenID == OpenID);
            if (drawRecord == null)
            {
                hasDrawTimes = 0;
            }
            else
            {
                hasDrawTimes = drawRecord.DrawTimes;
            }

            var customer = _CustomerService.GetCustomerByOpendID(OpenID, (int)MetaData.Customer.Enums.CustomerRole.微信客户);
            if (customer == null)
            {
                return false;
            }

            #region 读取活动规则
            IActivityRuleService _ActivityRuleService = new ActivityRuleService();
            // The rule is looked up by the activity's ID through the ActivItyAwardsID column.
            ActivityRule activityRule = _ActivityRuleService.Find(x => x.ActivItyAwardsID == ActivityID);

            DateTime StartDate = activityStartDate;
            IAccountEntryService _AccountEntryService = new AccountEntryService();



            #region 情况1,2  交易或充值判断

            // RuleAmount is the threshold handed to GetConsumeAccount for every trade condition.
            Decimal consumeAccount = Convert.ToDecimal(activityRule.RuleAmount);
            int accountCount = 0;
            // Condition 1 covers trades. RuleID 1 tests single trades and grants a flat DrawTime
            // when any qualify. RuleID 2 tests summed amounts, and any other RuleID tests trade
            // counts; both multiply DrawTime by the returned count. Example: DrawTime 1 and a
            // count of 3 give 3 draws.
            if (activityRule.RuleConditionID == 1)
            {
                //交易条件 获取活动抽奖次数
                int ruleID = Convert.ToInt32(activityRule.RuleID);
                if (ruleID == 1)
                {
                    //单笔
                    accountCount = _AccountEntryService.GetConsumeAccount(customer.ID, StartDate, ConsumeConditionEnum.ComsumeForSingle, consumeAccount);//交易单笔
                    if (accountCount > 0)
                    {
                        //能抽奖的次数
                        drawTimes = Convert.ToInt32(activityRule.DrawTime);
                        return true;
                    }
                    else
                    {
                        drawTimes = 0;
                        return false;
                    }
                }
                else if (ruleID == 2)
                {
                    //累积金额
                    accountCount = _AccountEntryService.GetConsumeAccount(customer.ID, StartDate, ConsumeConditionEnum.ComsumeForSum, consumeAccount);//累计金额
                    if (accountCount > 0)
                    {
                        drawTimes = Convert.ToInt32(activityRule.DrawTime) * accountCount;
                        return true;
                    }
                    else
                    {
                        drawTimes = 0;
                        return false;
                    }
                }
                else
                {
                    //累加次数
                    accountCount = _AccountEntryService.GetConsumeAccount(customer.ID, StartDate, ConsumeConditionEnum.ComsumeForTimes, consumeAccount);//累计次数
                    if (accountCount > 0)
                    {
                        drawTimes = Convert.ToInt32(activityRule.DrawTime) * accountCount;
                        return true;
                    }
                    else
                    {
                        drawTimes = 0;
                        return false;
                    }
                }
            }
            #endregion

            #region 情况3 对账户充值后有效

            else if (activityRule.RuleConditionID == 2)
            {
                // Condition 2 counts every account entry of the customer traded after the activity
                // start. Example: 2 entries with DrawTime 3 give 6 draws.
                int rechargeCount = _AccountEntryService.Filter(x => x.CustomerID == customer.ID && x.TradeDate > StartDate).Count();
                if (rechargeCount > 0)
                {
                    //抽奖几次
                    drawTimes = Convert.ToInt32(activityRule.DrawTime) * rechargeCount;
                    return true;
                }
                else
                {
                    drawTimes = 0;
                    return false;
                }
            }
            #endregion

            #region 情况  4会员注册后有效

            else if (activityRule.RuleConditionID == 3)
            {
                // Condition 3 grants a flat DrawTime outright when the rule's Member flag is 1.
                // Otherwise it grants the same flat draws only if the customer has at least one
                // account entry after the start.
                if (activityRule.Member == 1)
                {
                    //抽奖几次
                    drawTimes = Convert.ToInt32(activityRule.DrawTime);
                    return true;
                }
                AccountEntry accountEntry = _AccountEntryService.Find(x => x.CustomerID == customer.ID && x.TradeDate > StartDate);
                if (accountEntry != null)
                {
                    //抽奖几次
                    drawTimes = Convert.ToInt32(activityRule.DrawTime);
                    return true;
                }
                else
                {
                    drawTimes = 0;
                    return false;
                }
            }
            #endregion
            #endregion

            //匹配失败，所以返回false
            drawTimes = 0;
            // Any other RuleConditionID gives no draws and false.
            return false;
        }

        /// <summary>
        /// 奖品处理
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [Skip]
        public ActionResult WinPrizeDeal()
        {
            // The posted award title is mapped to the grade text stored on Award; an unrecognised
            // title leaves the grade empty for the lookup below.
            string awardTitle = Request["awards"];//奖项A-D
            string openID = Request["openID"];
            int activityID = Convert.ToInt32(Request["activityID"]);

            IAwardService _AwardService = new AwardService();
            string awardGradeString = "";
            if (awardTitle == "specialAward")
            {
                awardGradeString = "特等奖";
            }
            else if (awardTitle == "firstAward")
            {
                awardGradeString = "一等奖";
            }
            else if (awardTitle == "secondAward")
            {
                awardGradeString = "二等奖";
            }
            else if (awardTitle == "thirdAward")
            {
                awardGradeString = "三等奖";
            }
            Award award = _AwardService.Find(x => x.AwardGrade == awardGradeString && x.ActivityAwardsID == activityID);
            decimal commodityPrice = 0;
            // A missing CommodityPrice gives a coupon value of 0.
            if (award.CommodityPrice != null)
            {
                commodityPrice = Convert.ToDecimal(award.CommodityPrice);
            }

            DateTime startDate = DateTime.Now;
            DateTime endDate = DateTime.Now;
            // The text "无" marks an unset date, and both dates then default to the current time.
            // Other values are parsed by Convert.ToDateTime using the current culture.
            if (award.FinishDate != "无")
            {
                endDate = Convert.ToDateTime(award.FinishDate);
            }
            if (award.StartDate != "无")
            {
                startDate = Convert.ToDateTime(award.StartDate);
            }
            
            int? prizeID = award.PrizeID;//奖品ID

            bool hasRepertory;

            var customer = _CustomerService.GetCustomerByOpendID(openID, (int)MetaData.Customer.Enums.CustomerRole.微信客户);
            if (customer == null)
            {
                return this.ServerErrorPage();
            }

            //中奖次数不能超过已抽奖次数和抽奖机会
            int drawTimes, hasDrawTimes;
            ActivityAwards activityAward = new ActivityAwardsService().Find(x => x.ID == activityID);
            // The win is rejected when the activity no longer exists or the rule grants no draws.
            // It is also rejected when the customer's award records for this activity already
            // reach the smaller of earned and used draws. Example: earned 5 and used 2 give a
            // limit of 2, so a third record returns error.
            if (activityAward == null || !ActivityRuleLimited(openID, activityID, out drawTimes, out hasDrawTimes, activityAward.StartDate)
                || new AwardRecordService().Filters(x => x.CustomerID == customer.ID && x.ActivityID == activityID).Count() >= Math.Min(drawTimes, hasDrawTimes))
            {
                return Content("error");
            }

            // For goods prizes, stock is reduced first; when ReduceAwardsCount reports no stock,
            // no award record is written.
            if (prizeID == 1)
            {
                //商品类奖品
                ReduceAwardsCount(activityID, awardGradeString, out hasRepertory);
                if (!hasRepertory)
                {
                    return Content("noRepertory");
                }
                AddAwardsRecord(activityID, openID, award);
                return Content("product");
            }

            // Coupons follow the same stock-then-record order and then issue a coupon worth
            // commodityPrice, valid between the dates derived above.
            if (prizeID == 2)
            {
                //优惠券
                ReduceAwardsCount(activityID, awardGradeString, out hasRepertory);
                if (!hasRepertory)
                {
                    return Content("noRepertory");
                }
                AddAwardsRecord(activityID, openID, award);
                AddCoupon(customer.ID, commodityPrice, startDate, endDate);

                return Content("恭喜您，获得了一张面值 " + commodityPrice + " 的优惠券！");
            }
            // Any other PrizeID, including null, ends here without touching stock.
            return Content("error");
        }

        /// <summary>
        /// 送货地址选择操作界面
        /// </summary>
        /// <returns></returns>
        [Skip]
        public ActionResult DeliveryAddressPortal()
        {
            string openID = Request["openID"];
            string activityType = Request["activityType"];
            string type = Request["type"];
            int recordID = 0;
            // recordID stays 0 when the value is absent or empty; a non-numeric value makes
            // Convert.ToInt32 throw.
            if (Request["recordID"] != "" && Request["recordID"] != null)
            {
                recordID = Convert.ToInt32(Request["recordID"]);
            }

            MIDENIA.MetaData.Customer.Model.Customer customer = _CustomerService.GetCustomerByOpendID(openID, (int)MetaData.Customer.Enums.CustomerRole.微信客户);
            if (customer == null)
            {
                return this.ServerErrorPage();
            }

            IAddressService addressService = new AddressService();
            var addresses = addressService.Filter(x => x.CustomerID == customer.ID);
            // Customers without a saved address get the entry form, and all others get the
            // selection list; both are called as methods and render in this request.
            if (!addresses.Any())
            {
                return this.FillInAddress(customer.ID, openID,activityType,type,recordID);

            }
            else
            {
                return this.ChoiceAddress(customer.ID, openID,activityType,type,recordID);
            }
        }
        /// <summary>
        /// 查看客户信息的当前界面
        /// </summary>
        /// <returns></returns>
        [Skip]
        public ActionResult FillInAddress(int customerID,string openID,string activityType,string type,int recordID)
        {
            Logger.Debug("填写收货地址--->" + recordID);
            // When addressid is present the form edits that address. The lookup requires the
            // address to belong to customerID, so another customer's address is not loaded.
            string addressID = Request["addressid"];//送货地址ID，为空时新增
            ViewData["addressid"] = addressID;
            ViewData["customerID"] = customerID;
            IAddressService addressService = new AddressService();

            if (!string.IsNullOrEmpty(addressID))
            {
                //修改送货地址
                int id = Convert.ToInt32(addressID);
                MIDENIA.MetaData.Customer.Model.Address address = addressService.Find(x => x.ID == id && x.CustomerID == customerID);
                ViewData["modifyAddress"] = address;
            }
            ViewData["logoUrl"] = GetFooterLogo();
            ViewData["openID"] = openID;
            ViewData["activityType"] = activityType;
            ViewData["type"] = type;
            ViewData["recordID"] = recordID;
            // AwardRecordId is the customer's newest award record, independent of the recordID
            // passed in.
            ViewData["AwardRecordId"] = GetAwardRecord(customerID);
            return View("FillInAddress");
        }

        /// <summary>
        /// 读取最近一次奖项记录表ID
        /// </summary>
        /// <param name="customerID"></param>
        /// <returns></returns>
        public int GetAwardRecord(int customerID)
        {
            int recordid = 0;
            IAwardRecordService _AwardRecordService = new AwardRecordService();

            // The query orders the customer's records newest first by CreateDate and keeps at most
            // one. The loop below therefore assigns that record's ID, and the result stays 0 when
            // the customer has no records.
            var latestRecords = _AwardRecordService.Filters(x => x.CustomerID == customerID).OrderByDescending(x => x.CreateDate).Skip(0).Take(1);

            if (latestRecords.Count() > 0)
            {
                foreach (var item in latestRecords)
                {
                    recordid = item.ID;
                }
            }
            return recordid;
        }


        /// <summary>
        /// 选择送货地址操作界面
        /// </summary>
        /// <returns></returns>
        public ActionResult ChoiceAddress(int customerID, string openID,string activityType,string type,int recordID)
        {

            IAddressService addressService = new AddressService();
            // Every saved address of the customer is listed, and ToList runs the query before the
            // view renders.
            var addresses = addressService.Filter(x => x.CustomerID == customerID).ToList();
            ViewData["addresses"] = addresses;
            ViewData["customerID"] = customerID;
            ViewData["logoUrl"] = GetFooterLogo();
            ViewData["openID"] = openID;
            ViewData["activityType"] = activityType;
            ViewData["AwardRecordId"] = GetAwardRecord(customerID);
            ViewData["type"] = type;
            ViewData["recordID"] = recordID;
            return View("ChoiceAddress");
        }
    }
}

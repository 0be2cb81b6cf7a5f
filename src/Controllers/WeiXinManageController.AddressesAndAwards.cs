/*
 * Manages a WeiXin customer's shipping addresses: choosing the default, removing, adding or
 * editing. It also serves area lists as XML, creates award records and coupons, counts draws,
 * reduces award stock and fills the result pages. When an address is set as default or saved, its
 * name, mobile and address text are copied onto one award record. That record's id comes from the
 * request's recordID when type is "dse", and from GetAwardRecord(customerID) otherwise.
 * UpdateAward(customerID, id) then runs only where that method calls it. Pages share GetFooterLogo
 * for their footer, and two pages build a back link from the "PLATFORM" entry of OpenedService.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MIDENIA.App.BMC.UI.Infrastructure;

using MIDENIA.Service.Customer.Services;
using MIDENIA.Service.Customer.Services.Interfaces;
using MIDENIA.Service.Order.Services;
using MIDENIA.Service.Order.Services.Interfaces;
using MIDENIA.Service.Product.Services;
using MIDENIA.Portal.Taobao.Services;
using MIDENIA.Service.Delivery.Services.Interfaces;
using MIDENIA.Service.Delivery.Services;
using MIDENIA.Service.Market.Services;
using MIDENIA.Service.Security.Services;
using MIDENIA.Service.Security.Services.Interfaces;
using MIDENIA.App.BMC.UI;
using MIDENIA.MetaData.WeiXin.Messaging;
using MIDENIA.Service.DRP.Services;
using MIDENIA.Portal.WeiXin.Services.Interfaces;
using MIDENIA.Portal.WeiXin.Services;
using MIDENIA.MetaData.WeiXin.Model;
namespace MIDENIA.App.BMC.UI.Controllers
{
    public partial class WeiXinManageController : AuthorizedController 
    {
        #region 修改收货地址获取区域信息
        /// <summary>
        /// Makes the address given by addressID the only default among the customer's addresses and
        /// copies its contact fields onto the chosen award record. It answers "ok" or "error" from
        /// the count that ModifyAddresses returns, and calls UpdateAward only on "ok".
        /// </summary>
        [Skip]
        public ActionResult ModifyAddressState()
        {
            // Convert.ToInt32 turns a missing (null) parameter into 0 and throws FormatException
            // on non-numeric text; the same holds for customerID below.
            int addressID = Convert.ToInt32(Request["addressID"]);           
            int customerID = Convert.ToInt32(Request["customerID"]);
            //获取客户地址中涉及Name和Mobile
            int AwardRecordId = 0;
            string type = Request["type"];//dse
            int recordID = 0;

            // recordID stays 0 when the parameter is absent or empty, so a "dse" request without
            // it looks up award record id 0.
            if (Request["recordID"] != "" && Request["recordID"] != null)
            {
                recordID = Convert.ToInt32(Request["recordID"]);
            }
            Logger.Debug("type=>"+type);
            // Only the exact string "dse" uses the request's record id; any other value, including
            // null, asks GetAwardRecord for the id.
            if (type == "dse")
            {
                AwardRecordId = recordID;
            }
            else
            {
                AwardRecordId = GetAwardRecord(customerID);
            }
            IAddressService AddressService = new AddressService();

            // All of the customer's addresses are loaded, not only the current default, so one
            // pass can set the chosen one and clear every other.
            List<MetaData.Customer.Model.Address> addresses = AddressService.Filter(x => x.CustomerID == customerID).ToList();
            foreach (MetaData.Customer.Model.Address item in addresses)
            {

                // If addressID matches none of the loaded addresses, every address ends up
                // non-default and no award record is changed.
                if (item.ID == addressID)
                {

                    item.IsDefault = true;
                    IAwardRecordService awardRecordService = new AwardRecordService();
                    //更新客户信息中的地址信息                
                    var record = awardRecordService.Find(x => x.CustomerID == item.CustomerID && x.ID == AwardRecordId);
                    if (record != null)
                    {
                        record.Name = item.Name;
                        record.Moblie = item.Moblie;
                        record.AddressInfo = item.AddressInfo;
                        awardRecordService.ModifyAwardRecord(record);
                    }
                }
                else
                {
                    item.IsDefault = false;
                }

            }


            // All addresses are saved in one call; UpdateAward is reached only when that call
            // reports more than zero changed rows.
            if (AddressService.ModifyAddresses(addresses) > 0)
            {
                Logger.Debug("customerID--->>" + customerID + ",AwardRecordId---->>" + AwardRecordId);
                //同步积分
                UpdateAward(customerID, AwardRecordId);
                return Content("ok");
            }
            else
            {
                return Content("error");
            }


        }
        /// <summary>
        /// 删除客户地址
        /// </summary>
        /// <returns></returns>
        [Skip]
        public ActionResult RemoveAddress()
        {

            // Both ids come from the request; the lookup below requires the address to belong to
            // that customer.
            int addressID = Convert.ToInt32(Request["addressID"]);
            int customerID = Convert.ToInt32(Request["customerID"]);
            IAddressService AddressService = new AddressService();
            //获取客户地址中涉及Name和Moblie
            MetaData.Customer.Model.Address address = AddressService.Find(x => x.ID == addressID && x.CustomerID == customerID);


            // "ok" is returned only when RemoveAddress reports more than zero affected rows.
            if (AddressService.RemoveAddress(address) > 0)
            {
                return Content("ok");
            }
            else
            {
                return Content("error");
            }


        }
       
    
        /// <summary>
        /// Adds a new address or edits an existing one, and in both cases makes it the customer's
        /// only default. Edit is chosen when addressID is present, insert otherwise. After a
        /// successful save the chosen award record gets the same name, mobile and address text.
        /// </summary>
        [Skip]
        public ActionResult SaveCustomerAddress()
        {
            int AwardRecordId = 0;
            int customerID = Convert.ToInt32(Request["customerID"]);
            string name = Request["name"];
            string moblie = Request["moblie"];
            string addressinfo = Request["addressinfo"];

            string areaCode = Request["areacode"];
            string remark = Request["Remark"];
            string type = Request["type"];
            string recordID = "";
            // recordID stays "" when the parameter is absent, so the "dse" path below needs
            // numeric text here for Convert.ToInt32 to succeed.
            if (!string.IsNullOrEmpty(Request["recordID"]))
            {
                recordID = Request["recordID"].ToString();
            }
            Logger.Debug("type=>" + type);
            if (type == "dse")
            {
                AwardRecordId = Convert.ToInt32(recordID);
            }
            else
            {
                AwardRecordId = GetAwardRecord(customerID);
            }
            // The post code is never read from the request; both the edit and the insert store an
            // empty string.
            string postcode = "";
            IAddressService AddressService = new AddressService();

            // Every current default is cleared and saved first, before the add or edit below, and
            // this call's result is not checked.
            List<MetaData.Customer.Model.Address> addresses = AddressService.Filter(x => x.CustomerID == customerID && x.IsDefault == true).ToList();
            foreach (MetaData.Customer.Model.Address item in addresses)
            {
                item.IsDefault = false;
            }
            AddressService.ModifyAddresses(addresses);
            // A non-empty addressID selects the edit path; otherwise a new address is inserted.
            if (!string.IsNullOrEmpty(Request["addressID"]))
            {

                //修改地址
                int modifyAddressID = Convert.ToInt32(Request["addressID"]);
                // The address must belong to the request's customer; the edit then overwrites
                // every contact field, including clearing Email.
                MetaData.Customer.Model.Address address = AddressService.Find(x => x.ID == modifyAddressID && x.CustomerID == customerID);
                address.IsDefault = true;
                address.AddressInfo = addressinfo;
                address.AreaCode = areaCode;
                address.Email = "";
                address.Moblie = moblie;
                address.Name = name;
                address.PostCode = postcode;
                address.Remark = remark;

                // On a successful edit the award record is synced, but UpdateAward is not called
                // on this path, unlike the insert path.
                if (AddressService.ModifyAddress(address) > 0)
                {

                    IAwardRecordService awardRecordService = new AwardRecordService();
                    //更新客户信息中的地址信息            
                    var record = awardRecordService.Find(x => x.CustomerID == customerID && x.ID == AwardRecordId);
                    if (record != null)
                    {
                        record.Name = name;
                        record.Moblie = moblie;
                        record.AddressInfo = addressinfo;
                        awardRecordService.ModifyAwardRecord(record);
                    }
                    return Content("ok");
                }
                else
                {
                    return Content("error");
                }



            }
            else
            {
                //新增地址
                MetaData.Customer.Model.Address addNewAddress = new MetaData.Customer.Model.Address()
                {
                    AddressInfo = addressinfo,
                    CustomerID = customerID,
                    AreaCode = areaCode,
                    Email = "",
                    IsDefault = true,
                    Moblie = moblie,
                    Name = name,
                    PostCode = postcode,
                    Remark = remark,
                    Tel = "",

                };


                // The new address is inserted as default with empty Email and Tel, and success
                // means AddAddress returned more than zero.
                if (AddressService.AddAddress(addNewAddress) > 0)
                {
                    IAwardRecordService awardRecordService = new AwardRecordService();
                    //更新客户信息中的地址信息
                    var record = awardRecordService.Find(x => x.CustomerID == customerID && x.ID == AwardRecordId);
                    if (record != null)
                    {
                        record.Name = name;
                        record.Moblie = moblie;
                        record.AddressInfo = addressinfo;
                        awardRecordService.ModifyAwardRecord(record);
                    }
                    //同步积分
                    UpdateAward(customerID, AwardRecordId);

                    return Content("ok");

                }
                else
                {
                    return Content("error");

                }


            }



        }

        /// <summary>
        /// Returns the children of fatherid as an XML string, one node element per area with its
        /// ID, Name and ParentID as the id, name and fathid attributes. fatherid is parsed with
        /// Convert.ToInt64.
        /// </summary>
        [Skip]
        public string GetAreaList(string fatherid)
        {
            Logger.Debug("shit--->"+fatherid);
            string result = string.Empty;

            AreaService srv = new AreaService();

            List<MIDENIA.MetaData.Area.Model.Area> provinces = srv.GetAreaList(Convert.ToInt64(fatherid));
            Logger.Debug("获取省市---->>" + provinces.Count);
            // The declaration and root element are always written, so an empty area list still
            // yields a well-formed document with an empty root.
            result += "<?xml version=\"1.0\" encoding=\"utf-8\"?><root>";

            if (provinces.Any())
            {
                foreach (var province in provinces)
                {
                    // Values are concatenated into the attributes as they are; for example area 11
                    // named A under 1 becomes one node with id="11" name="A" fathid="1".
                    result += "<node id=\"" + province.ID + "\" name=\"" + province.Name + "\" fathid=\"" + province.ParentID + "\"></node>";
                }
            }
            result += "</root>";

            return result;
        }

        #endregion
        /// <summary>
        /// 增加兑奖记录
        /// </summary>
        /// <param name="activityID"></param>
        /// <param name="award"></param>
        /// <returns></returns>
        public int AddAwardsRecord(int activityID, string openID, Award award)
        {
            IActivityAwardsService activityAwardsService = new ActivityAwardsService();
            IAwardRecordService awardRecordService = new AwardRecordService();
            // The customer is looked up by openID within the WeiXin customer role; no match
            // returns 0 before any record is built.
            MetaData.Customer.Model.Customer customer = _CustomerService.GetCustomerByOpendID(openID, (int)MetaData.Customer.Enums.CustomerRole.微信客户);
            if (customer == null)
            {
                return 0;
            }

            var activityModel = activityAwardsService.Find(x => x.ID == activityID);
            // A null CommodityPrice leaves the award price at 0.
            decimal awardPrice = new decimal(0);
            if (award.CommodityPrice != null)
            {
                awardPrice = Convert.ToDecimal(award.CommodityPrice);
            }
            // Each new record starts in the 未中奖 state with no give-out date, and the activity name
            // and dates come from the activity found by activityID.
            MetaData.WeiXin.Model.AwardRecord record = new MetaData.WeiXin.Model.AwardRecord()
            {
                ActivityName = activityModel.AwardsName,
                ActivityEndDate = activityModel.FinishDate,
                ActivityStartDate = activityModel.StartDate,
                AwardGrade = award.AwardGrade,
                AwardName = award.CommodityName,
                AwardState = (int)MetaData.WeiXin.Enums.AwardRecordState.未中奖,
                CreateDate = DateTime.Now,
                CustomerID = customer.ID,
                ModifyDate = DateTime.Now,
                Remark = "",
                AwardPrice = awardPrice,
                AwardTypeName = award.PrizeName,
                GiveOutAwardDate = null,
                ActivityID = activityID
            };
            // The text "无" and null both mean no limit, and the use dates are then left unset; any
            // other text goes through Convert.ToDateTime.
            if (award.FinishDate != "无" && award.FinishDate != null)
            {
                record.UseEndDate = Convert.ToDateTime(award.FinishDate);
            }
            if (award.StartDate != "无" && award.StartDate != null)
            {
                record.UseStartDate = Convert.ToDateTime(award.StartDate);
            }

            // The method returns whatever AddAwardRecord returns, or 0 when the customer was not
            // found.
            return awardRecordService.AddAwardRecord(record);
        }
        /// <summary>
        /// 增加优惠券
        /// </summary>
        /// <param name="customerID"></param>
        /// <param name="couponAmount"></param>
        /// <returns></returns>
        public int AddCoupon(int customerID, decimal couponAmount, DateTime DateStart, DateTime DateExpired)
        {
            MIDENIA.Service.Customer.Services.CouponService couponService = new CouponService();
            string userCode = GetCurrentUser().UserCode;
            MIDENIA.MetaData.Customer.Model.Coupon coupon = new MIDENIA.MetaData.Customer.Model.Coupon()
            {
                Amount = couponAmount,
                ChannelCode = "C001",
                CreatedBy = userCode,
                DateCreated = DateTime.Now,
                DateStart = DateStart,
                DateExpired = DateExpired,
                DateModified = DateTime.Now,
                GradeID = 0,
                MessageID = 0,
                ModifiedBy = userCode,
                RoleID = customerID ,
                SaleType = 1,
                Status = "N",
                TotalCount = 1,
                UsedCount = 0,
                CouponType = "A"
            };
            return couponService.AddCoupon(coupon);
        }
        /// <summary>
        /// 抽奖次数处理
        /// </summary>
        /// <returns></returns>
        [Skip]
        public ActionResult DrawTimesDeal()
        {

            int result = 0;
            string openID = Request["openID"];
            DateTime finishDate = Convert.ToDateTime(Request["finishDate"]);
            int activityID = Convert.ToInt32(Request["activityID"]);
            IDrawRecordService srv = new DrawRecordService();
            MetaData.WeiXin.Model.DrawRecord drawRec = srv.Find(x => x.ActivityID == activityID && x.OpenID == openID);
            if (drawRec == null)
            {
                MetaData.WeiXin.Model.DrawRecord addDrawrRec = new MetaData.WeiXin.Model.DrawRecord() { ActivityID = activityID, DrawDate = DateTime.Now, DrawTimes = 1, OpenID = openID };
                srv.AddDrawRecord(addDrawrRec);
                result = 1;
            }
            else
            {
                // The count is read, incremented and written back in separate steps through the
                // service.
                drawRec.DrawTimes = drawRec.DrawTimes + 1;
                srv.ModifyDrawRecord(drawRec);
                result = drawRec.DrawTimes;
            }

            return Content(result.ToString());
        }
        /// <summary>
        /// 减少库存
        /// </summary>
        /// <returns></returns>
        public ActionResult ReduceAwardsCount(int activityID, string awardGrade, out bool hasRepertory)
        {
            IAwardService srv = new AwardService();
            MetaData.WeiXin.Model.Award awardModel = srv.Find(x => x.ActivityAwardsID == activityID && x.AwardGrade == awardGrade);
            // Only a positive count is decremented, so stock never goes below zero here.
            if (awardModel.LeftAwardsNumber > 0 && awardModel.LeftAwardsNumber != null)
            {
                awardModel.LeftAwardsNumber = awardModel.LeftAwardsNumber - 1;
                srv.ModifyAward(awardModel);
                hasRepertory = true;
            }
            else
            {
                hasRepertory = false;
            }

            return Content("ok");
        }
       
        
        //检查微信用户合法性
        private bool CheckWeiXinUser(string weiXinUserOpenID)
        {
           
            INormalService srv = new NormalService();            
            bool result = srv.WeiXinUserValidate(weiXinUserOpenID);
            if (result)
            {
                return true;
            }
            else
            { return false; }
             
        }
        /// <summary>
        /// 活动开启时页面底部获取logo
        /// </summary>
        /// <returns></returns>
        public string GetFooterLogo()
        {
            // The logo URL is the "C001" Opened entry's Path with "images/logo-cop.png" appended
            // directly, so Path has to carry any trailing slash.
            OpenedService openSrv = new OpenedService();
            MetaData.Market.Model.Opened openModel = openSrv.GetOpenedByCode("C001");
            return openModel.Path + "images/logo-cop.png";

        }
        #region 免费领取
        /// <summary>
        /// 免费领取中奖结果显示页面（中奖和未中奖显示页面有缓存）
        /// </summary>
        /// <returns></returns>
        [Skip]
        public ActionResult MyAwardsRecordPage()
        {
            string openID = Request["openID"];
           
            MetaData.Customer.Model.Customer customer = _CustomerService.GetCustomerByOpendID(openID, (int)MetaData.Customer.Enums.CustomerRole.微信客户);
            if (customer == null)
            {
                return ServerErrorPage();
            }
            IAwardRecordService AwardRecordService = new AwardRecordService();
            List<MetaData.WeiXin.Model.AwardRecord> awardsRecords = AwardRecordService.Filters(x => x.CustomerID == customer.ID).ToList();
            ViewData["awardRecord"] = awardsRecords;
            ViewData["awardCount"] = awardsRecords.Count;
            //活动类型判断，如果是免费领取，需要返回活动首页，而不是特色活动首页
            string activityType = Request["activityType"];
            // Only when activityType is given are it, the openID and a back link to the platform's
            // ActivityPortal put into ViewData; otherwise the view gets none of these three.
            if (!string.IsNullOrEmpty(activityType))
            {
                //获取KPI平台中的活动首页地址
                OpenedService openSrv = new OpenedService();
                MetaData.Market.Model.Opened openModel = openSrv.GetOpenedByCode("PLATFORM");

                ViewData["activityType"] = activityType;
                ViewData["openID"] = openID;
                ViewData["Url"] = openModel.Path + "WeiXinManage/ActivityPortal";
            }
            ViewData["logoUrl"] = GetFooterLogo();  
            return View();
        }
        /// <summary>
        /// 抽奖机会用尽页面
        /// </summary>
        /// <param name="message">提示信息</param>
        /// <returns></returns>
        [Skip]
        public ActionResult NoDrawChancePage(string message, string openID)
        {
            ViewData["message"] = message;      
            ViewData["openID"] = openID;
            ViewData["logoUrl"] = GetFooterLogo(); 
            return View("NoDrawChancePage");
        }
        [Skip]
        public ActionResult ServerErrorPage()
        {
            ViewData["logoUrl"] = GetFooterLogo();
            return View("ServerErrorPage");

        }
        #endregion

        #region 兑奖
        /// <summary>
        /// 兑奖成功页面
        /// </summary>
        /// <returns></returns>
        [Skip]
        public ActionResult GetAwardPage()
        {
            //客户编号
            string openID = Request["openID"];
            //活动类别。Activity
            string activityType = Request["activityType"];
            //获取KPI平台中的活动首页地址
            OpenedService openSrv = new OpenedService();
            MetaData.Market.Model.Opened openModel = openSrv.GetOpenedByCode("PLATFORM");

            ViewData["activityType"] = activityType;
            ViewData["openID"] = openID;
            ViewData["Url"] = openModel.Path + "WeiXinManage/ActivityPortal";
            ViewData["logoUrl"] = GetFooterLogo(); 
            return View();
        }
        #endregion
        /// <summary>
        /// 转换概率（百分数转为0到1之间的小数）
        /// </summary>
        /// <param name="probability"></param>
        /// <returns></returns>
        public decimal ConvertToProbability(string probability)
        {
            if (!string.IsNullOrEmpty(probability))
            {
                decimal transferToDeciaml = Convert.ToDecimal(probability);
                if (transferToDeciaml >= 100)
                {
                    return new decimal(1);
                }
                else if (transferToDeciaml <= 0)
                {
                    return new decimal(0);
                }
                else
                {
                    return transferToDeciaml / 100;
                }

            }
            else
            {
                return new decimal(0);
            }
        }

        #region 奖品中心
        //奖品中心
        public ActionResult AwardsManageList()
        {
            IAwardsManageViewService awardsManageViewService = new AwardsManageViewService();

            List<AwardsManageView> awardsRecords = awardsManageViewService.Filter(x => true && x.AwardState != (int)MetaData.WeiXin.Enums.AwardRecordState.未中奖).ToList();
            ViewData["TotalCount"] = awardsRecords.Count;            
            // The four counts cover 已中奖, 未兑奖, 已过期 and 已兑换; a record in any other state that is not
            // 未中奖 counts toward TotalCount only.
            ViewData["HasGiveOut"] = awardsRecords.Where(x => x.AwardState == (int)MetaData.WeiXin.Enums.AwardRecordState.已中奖).Count();
            ViewData["NoGiveOut"] = awardsRecords.Where(x => x.AwardState == (int)MetaData.WeiXin.Enums.AwardRecordState.未兑奖).Count();
            ViewData["QuestionAward"] = awardsRecords.Where(x => x.AwardState == (int)MetaData.WeiXin.Enums.AwardRecordState.已过期).Count();
            ViewData["NoUseAward"] = awardsRecords.Where(x => x.AwardState == (int)MetaData.WeiXin.Enums.AwardRecordState.已兑换).Count();
            return View();
        }

     
        #endregion
    }
}

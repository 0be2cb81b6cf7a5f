/*
 * Serves WeChat admin actions: a paged view of awards and exchange records, a bulk status change
 * on award records, a refresh of subscribed users' profiles from the WeChat user-info API, and a
 * reset that empties the WeChat activity, message and user tables and deletes customer, order,
 * cart and coupon rows of channel "C001". Each action creates its own service or repository
 * instances, so no state is shared between requests. Inputs are mostly read from Request fields
 * rather than bound parameters. ClearDbInfo collects C001 customer IDs and order numbers first,
 * because the dependent rows are deleted by those keys before their parent rows go.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using LitJson;
using MIDENIA.Framework.Web.Mvc;
using MIDENIA.MetaData.Customer.Model;
using MIDENIA.MetaData.WeiXin.Messaging;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.Portal.Taobao.Services;
using MIDENIA.Portal.WeiXin.Repositories;
using MIDENIA.Portal.WeiXin.Services;
using MIDENIA.Portal.WeiXin.Services.Interfaces;
using MIDENIA.Portal.WeiXin.WeiXinCommon;
using MIDENIA.App.BMC.UI.Infrastructure;
using MIDENIA.Service.Customer.Repositories;
using MIDENIA.Service.Customer.Services;
using MIDENIA.Service.Customer.Services.Interfaces;
using MIDENIA.Service.Order.Repositories;
using MIDENIA.Service.Order.Services;
using MIDENIA.Service.Order.Services.Interfaces;
using MIDENIA.Service.Product.Services;
using MIDENIA.Service.Delivery.Services.Interfaces;
using MIDENIA.Service.Delivery.Services;
using MIDENIA.Service.Market.Services;
using MIDENIA.Service.Security.Repositories;
using MIDENIA.Service.Security.Services;
using V5ESB.Utilities;


namespace MIDENIA.App.BMC.UI.Controllers
{
    public partial class WeiXinManageController : AuthorizedController
    {
        /// <summary>
        /// 获取奖品和兑换记录列表
        /// </summary>
        /// <returns></returns>
        public ActionResult GetAwardsManageView(int CurrentPageIndex)
        {
            // The service fills total through the out parameter with the full match count, while
            // DataSource holds only the requested page of at most PageSize rows as the service
            // returns it.
            int total;
            int PageSize = 15;
            // Where and Groups are passed to the service exactly as the client sent them.
            string Where = Request["Where"];
            string Groups = Request["Groups"];
            IAwardRecordService awardRecordService = new AwardRecordService();
            var pagedList = new PagedList<AwardsManageView>();
            pagedList.CurrentPageIndex = CurrentPageIndex;
            pagedList.DataSource = awardRecordService.GetAwardManageList(Where, Groups, PageSize, CurrentPageIndex, out total);
            pagedList.TotalRecords = total;
            // PagesNumber receives the number of rows in this page, not a count of pages.
            pagedList.PagesNumber = pagedList.DataSource.Count;
            return PartialView("AwardsManageView", pagedList);
        }

        /// <summary>
        /// 奖品操作状态
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult AwardsOperation()
        {
            IAwardRecordService awardRecordService = new AwardRecordService();
            string remark = Request["remark"];
            int awardState = Convert.ToInt32(Request["awardState"]);
            string awardsRecordIDs = Request["awardsRecordIDs"];

            // awardsRecordIDs is a JSON array of record IDs such as "[3,7]", which yields two
            // records to update.
            var ids = AppHelper.JsonDeserialize<List<int>>(awardsRecordIDs).ToList();
            List<AwardRecord> awardRecordList = new List<AwardRecord>();
            foreach (var id in ids)
            {
                // Each ID is loaded one by one, and the same remark and state are applied to every
                // loaded record.
                var record = awardRecordService.Find(x => x.ID == id);
                record.Remark = remark;
                record.AwardState = awardState;
                // The give-out date is stamped with the current time whatever state is being set.
                record.GiveOutAwardDate = DateTime.Now;
                awardRecordList.Add(record);
            }
            // All records are saved in one call, and "ok" is returned when it reports at least one
            // affected row.
            if (awardRecordService.ModifyAwardRecords(awardRecordList) > 0)
            {
                return Content("ok");
            }
            else
            {
                return Content("error");
            }

        }

        /// <summary>
        /// 更新用户信息
        /// </summary>
        /// <returns></returns>
        public string EditUserMessage(string weiXinUserIDs)
        {
            WeiXinCommon weixinCommon = new WeiXinCommon();
          
            // Distinct drops repeated IDs, so [5,5,8] queries only users 5 and 8.
            List<int> idList = AppHelper.JsonDeserialize<List<int>>(weiXinUserIDs).Distinct().ToList();
            INormalService normalService = new NormalService();
            IUserInfoService userInfoService = new UserInfoService();
            IUserInfoDetailService userInfoDetailService = new UserInfoDetailService();
            // One access token is fetched up front and reused for every user in the loop.
            string urlAccessToken = normalService.GetAccessToken();
            // errcode is passed by reference to each API call, so after the loop it holds whatever
            // the last call left in it.
            var errcode = "";
            int modifiedRows = 0;
            for (int i = 0; i < idList.Count; i++)
            {
                var id = idList[i];
                // Only users still marked as subscribed are refreshed; unknown or unsubscribed IDs
                // are skipped without error.
                var userInfo = userInfoService.Find(x => x.ID == id && x.SubscribeState == true);
                if (userInfo == null)
                {
                    continue;
                }
                var userInfoWX = normalService.GetWeiXinUserBaseInfo(urlAccessToken, userInfo.WeiXinOpenID, ref errcode);
                if (userInfoWX != null)
                {
                    var userInfoDetail = userInfoDetailService.Find(x => x.OpenID == userInfo.WeiXinOpenID);
                    userInfo.NickName = userInfoWX.nickname;
                    Logger.Debug("用户昵称------>>>"+userInfoWX.nickname);
                    // The nickname is written to the summary user record first, then the fuller
                    // profile goes to the detail record matched by OpenID.
                    userInfoService.ModifyUserInfo(userInfo);

                    userInfoDetail.Language = userInfoWX.language;
                    userInfoDetail.NickName = userInfoWX.nickname;
                    userInfoDetail.Sex = userInfoWX.sex;
                    userInfoDetail.HeadImgUrl = userInfoWX.headimgurl;
                    userInfoDetail.City = userInfoWX.city;
                    userInfoDetail.Country = userInfoWX.country;
                    userInfoDetail.Province = userInfoWX.province;
                    // The API gives subscribe_time as Unix seconds, which are converted to a
                    // DateTime here.
                    userInfoDetail.SubscribeTime = normalService.ConvertUnixTimeToDateTime(userInfoWX.subscribe_time);
                    // modifiedRows is overwritten on each pass, so it reflects only the last
                    // detail update, not a running total.
                    modifiedRows = userInfoDetailService.ModifyUserInfoDetail(userInfoDetail);
                }
            }
            Logger.Debug("更新列表----->>" + errcode);
            // Success needs the last update to have changed rows and no error code; if every ID
            // was skipped, modifiedRows stays 0 and the reply comes from GetErrorMesgByCode
            // instead of "ok".
            if (modifiedRows > 0 && errcode == "")
            {
                return "ok";
            }
            else
            {
                return weixinCommon.GetErrorMesgByCode(errcode);
            }
        }

        //清除渠道C001的数据
        [HttpPost]
        public ActionResult ClearDbInfo()
        {
            //处理customerservice数据
            ICustomerService customerService = new CustomerService();
            // Customer IDs are captured now because the customers themselves are removed near the
            // end, after their addresses, accounts and transactions.
            var listCustomerIDs = customerService.Filter(x => x.Source == "C001").Select(x => x.ID).ToList();       

            //删除关联订单
            IOrderService orderService = new OrderService();
            // Order numbers are captured for the same reason, to delete order products and
            // invoices before the orders.
            var listOrderNumbers = orderService.Filter(x => x.Source == "C001").Select(x => x.OrderNumber).ToList();
            
            ActivityAwardsRepository activityAwardsRepository = new ActivityAwardsRepository();
            // This and the next seven removals use a predicate that matches every row, so these
            // tables are emptied for all channels, not just C001.
            activityAwardsRepository.Remove(x => true);
            activityAwardsRepository.SaveChanges();

            ActivityRuleRepository activityRuleRepository = new ActivityRuleRepository();
            activityRuleRepository.Remove(x => true);
            activityRuleRepository.SaveChanges();

            AwardRepository awardRepository = new AwardRepository();
            awardRepository.Remove(x => true);
            awardRepository.SaveChanges();

            AwardRecordRepository awardRecordRepository = new AwardRecordRepository();
            awardRecordRepository.Remove(x => true);
            awardRecordRepository.SaveChanges();

            LeaveMessageRepository leaveMessageRepository = new LeaveMessageRepository();
            leaveMessageRepository.Remove(x => true);
            leaveMessageRepository.SaveChanges();
            
            ReplyMessageRepository replyMessageRepository = new ReplyMessageRepository();
            replyMessageRepository.Remove(x => true);
            replyMessageRepository.SaveChanges();

            UserInfoRepository userInfoRepository = new UserInfoRepository();
            userInfoRepository.Remove(x => true);
            userInfoRepository.SaveChanges();

            UserInfoDetailRepository userInfoDetailRepository = new UserInfoDetailRepository();
            userInfoDetailRepository.Remove(x => true);
            userInfoDetailRepository.SaveChanges();


            // Address, account, entry, transaction and coupon deletion runs only when at least one
            // C001 customer exists.
            if (listCustomerIDs.Count > 0)
            {
                #region 客户信息
                AddressRepository addressRepository = new AddressRepository();
                addressRepository.Remove(x => listCustomerIDs.Contains(x.CustomerID));
                addressRepository.SaveChanges();

                AccountRepository accountRepository = new AccountRepository();
                accountRepository.Remove(x => listCustomerIDs.Contains(x.CustomerID));
                accountRepository.SaveChanges();

                AccountEntryRepository accountEntryRepository = new AccountEntryRepository();
                accountEntryRepository.Remove(x => listCustomerIDs.Contains(x.CustomerID));
                accountEntryRepository.SaveChanges();
                
                TransactionRepository transactionRepository = new TransactionRepository();
                transactionRepository.Remove(x => listCustomerIDs.Contains(x.CustomerID));
                transactionRepository.SaveChanges();

                CouponRepository couponRepository = new CouponRepository();
                // Coupons are matched by channel code rather than by customer ID, so they stay
                // when no C001 customer exists.
                couponRepository.Remove(x => x.ChannelCode == "C001");
                couponRepository.SaveChanges();
                #endregion
            }
            //购物车信息
            CartRepository cartRepository = new CartRepository();
            // Carts are removed by channel code on every call, independent of the customer check.
            cartRepository.Remove(x => x.ChannelCode == "C001");
            cartRepository.SaveChanges();


            // Order products and invoices are deleted by the saved order numbers, and only when
            // C001 orders exist.
            if (listOrderNumbers.Count > 0)
            {
                OrderProductRepository orderProductRepository = new OrderProductRepository();
                orderProductRepository.Remove(x => listOrderNumbers.Contains(x.OrderNumber));
                orderProductRepository.SaveChanges();
                
                InvoiceRepository invoiceRepository = new InvoiceRepository();
                invoiceRepository.Remove(x => listOrderNumbers.Contains(x.OrderNumber));
                invoiceRepository.SaveChanges();
            }
            


            // Parent customers and orders are removed after their dependents; each repository
            // saves on its own, so an exception partway leaves the earlier SaveChanges calls
            // already made.
            CustomerRepository customerRepository = new CustomerRepository();
            customerRepository.Remove(x => x.Source == "C001");
            customerRepository.SaveChanges();

            OrderRepository orderRepository = new OrderRepository();
            orderRepository.Remove(x => x.Source == "C001");
            orderRepository.SaveChanges();

            return Content("ok");
        }
    }
}

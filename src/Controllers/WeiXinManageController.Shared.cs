using System.Web.Mvc;
using MIDENIA.App.BMC.UI.Infrastructure;
using MIDENIA.Portal.WeiXin.Services;
using MIDENIA.Portal.WeiXin.Services.Interfaces;
using MIDENIA.Service.Customer.Services;
using MIDENIA.Service.Customer.Services.Interfaces;

namespace MIDENIA.App.BMC.UI.Controllers
{
    /// <summary>
    /// 微信管理Controller的字段（原在第8部分）和奖品发放（原在第7部分）：已编译的各部分用到它们，第6至8部分尚未加入编译
    /// </summary>
    public partial class WeiXinManageController : AuthorizedController
    {
        #region variables
        private IActivityTypeService _activityTypeService = new ActivityTypeService();
        private IActivityAwardsService _activityAwardsService = new ActivityAwardsService();
        private IAwardService _awardService = new AwardService();
        private IActivityRuleService _activityRuleService = new ActivityRuleService();
        private readonly ICustomerService _CustomerService = new CustomerService();
        #endregion

        #region 奖品发放
        /// <summary>
        /// 奖品发放
        /// </summary>
        /// <param name="CustomerID"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        public ActionResult UpdateAward(int CustomerID, int ID)
        {
            IAwardRecordService awardRecordService = new AwardRecordService();

            string str = awardRecordService.UpdateAward(CustomerID, ID);
            this.Logger.Debug("是否成功---->>" + str);
            return Content(str);
        }
        #endregion
    }
}

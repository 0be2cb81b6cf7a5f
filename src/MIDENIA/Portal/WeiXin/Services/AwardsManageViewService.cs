using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.Portal.WeiXin.Services.Interfaces;

namespace MIDENIA.Portal.WeiXin.Services
{
    /// <summary>
    /// 奖品中心的中奖记录服务
    /// </summary>
    public class AwardsManageViewService : Service<AwardsManageView>, IAwardsManageViewService
    {
    }
}

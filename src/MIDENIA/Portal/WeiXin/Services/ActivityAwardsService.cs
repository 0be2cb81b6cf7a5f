using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.Portal.WeiXin.Services.Interfaces;

namespace MIDENIA.Portal.WeiXin.Services
{
    /// <summary>
    /// 抽奖活动服务
    /// </summary>
    public class ActivityAwardsService : Service<ActivityAwards>, IActivityAwardsService
    {
    }
}

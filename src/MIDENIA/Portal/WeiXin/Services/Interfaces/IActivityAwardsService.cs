using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;

namespace MIDENIA.Portal.WeiXin.Services.Interfaces
{
    /// <summary>
    /// 抽奖活动服务
    /// </summary>
    public interface IActivityAwardsService : IService<ActivityAwards>
    {
    }
}

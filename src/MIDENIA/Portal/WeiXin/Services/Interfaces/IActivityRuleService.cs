using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;

namespace MIDENIA.Portal.WeiXin.Services.Interfaces
{
    /// <summary>
    /// 抽奖规则服务
    /// </summary>
    public interface IActivityRuleService : IService<ActivityRule>
    {
    }
}

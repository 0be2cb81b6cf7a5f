/*
 * Contract for activity award items; it adds an update method to the generic service.
 */
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;

namespace MIDENIA.Portal.WeiXin.Services.Interfaces
{
    /// <summary>
    /// 活动奖项服务
    /// </summary>
    public interface IAwardService : IService<Award>
    {
        int ModifyAward(Award award);
    }
}

/*
 * Persists edits to activity award items; ModifyAward returns the row count reported by the base
 * Modify.
 */
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.Portal.WeiXin.Services.Interfaces;

namespace MIDENIA.Portal.WeiXin.Services
{
    /// <summary>
    /// 活动奖项服务
    /// </summary>
    public class AwardService : Service<Award>, IAwardService
    {
        public int ModifyAward(Award award)
        {
            return Modify(award);
        }
    }
}

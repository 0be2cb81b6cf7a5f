/*
 * Holds the fixed table of auto-reply rule types and serialises it for the UI as a JSON list of
 * objects with ID and Name.
 */
using System.Collections.Generic;
using System.Linq;
using MIDENIA.Portal.WeiXin.Services.Interfaces;
using V5ESB.Utilities;

namespace MIDENIA.Portal.WeiXin.Services
{
    /// <summary>
    /// 自动回复的规则类型（AutoresponderSettings.Conditions）
    /// </summary>
    public class ConditionsService : IConditions
    {
        /// <summary>
        /// Keys match AutoresponderSettings.Conditions, and AutoresponderSettingsService indexes
        /// this table directly, so removing a key makes lookups of that type throw.
        /// </summary>
        public static readonly Dictionary<int, string> Conditions = new Dictionary<int, string>
        {
            { 1, "被添加自动回复" },
            { 2, "关键词自动回复" },
            { 3, "消息自动回复" }
        };

        /// <summary>
        /// 规则类型的JSON列表
        /// </summary>
        public string GetConditions()
        {
            return AppHelper.JsonSerializer(Conditions.Select(c => new { ID = c.Key, Name = c.Value }).ToList());
        }
    }
}

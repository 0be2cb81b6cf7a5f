/*
 * Static lookups of codes and their labels.
 */
using System.Collections.Generic;

namespace MIDENIA.MetaData.Util
{
    /// <summary>
    /// 枚举值及其名称
    /// </summary>
    public static class AppEnum
    {
        /// <summary>
        /// 销售渠道类型(SaleType)：0全部、1直销、7分销
        /// </summary>
        public static Dictionary<int, string> GetChannelType()
        {
            // A new dictionary is built on each call, so callers may change it freely; the keys 0,
            // 1 and 7 are not consecutive.
            return new Dictionary<int, string> { { 0, "全部" }, { 1, "直销" }, { 7, "分销" } };
        }
    }
}

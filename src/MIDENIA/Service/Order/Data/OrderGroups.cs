/*
 * Turns a page's free-form SQL condition and a comma-separated list of tab keys into one WHERE
 * clause for the order report query, plus the channel code bound to its @p0 parameter. The channel
 * clause is always present; with an empty code or PLATFORM it is true for every row.
 */
using System.Collections.Generic;
using System.Linq;
using MIDENIA.MetaData.Order.Status;

namespace MIDENIA.Service.Order.Data
{
    /// <summary>
    /// 订单列表页签的分组键及其条件（视图V5ESB_Order_OrderReport的列上的SQL条件）：
    /// AppCode-渠道代码为该渠道处理的订单（PLATFORM为全部）；X1全部、X2直销、X3分销；
    /// Y1待发货、Y2问题订单（标记了标签的）、Y3等待付款、Y4已发货、Y5退款中、Y6交易成功、Y7交易关闭、Y8历史订单（三个月前的）；
    /// Z1今天、Z2昨天、Z3本周、Z4本月、Z5一个月前。其他键（如Y0、Z0）不加条件
    /// </summary>
    public static class OrderGroups
    {
        /// <summary>
        /// The date conditions use SQLite date() modifiers; Z3 moves to the coming Sunday (today if
        /// it is Sunday) and back six days, which gives this week's Monday.
        /// </summary>
        private static readonly Dictionary<string, string> Conditions = new Dictionary<string, string>
        {
            { "X2", "IsDRP = 0" },
            { "X3", "IsDRP = 1" },
            { "Y1", "StatusID = " + (int)OrderStatus.WaitSend },
            { "Y2", "TagID > 0" },
            { "Y3", "StatusID = " + (int)OrderStatus.WaitPay },
            { "Y4", "StatusID = " + (int)OrderStatus.Sent },
            { "Y5", "StatusID = " + (int)OrderStatus.Refunding },
            { "Y6", "StatusID = " + (int)OrderStatus.Success },
            { "Y7", "StatusID = " + (int)OrderStatus.Closed },
            { "Y8", "DateCreated < date('now', 'localtime', '-3 months')" },
            { "Z1", "DateCreated >= date('now', 'localtime')" },
            { "Z2", "DateCreated >= date('now', 'localtime', '-1 day') AND DateCreated < date('now', 'localtime')" },
            { "Z3", "DateCreated >= date('now', 'localtime', 'weekday 0', '-6 days')" },
            { "Z4", "DateCreated >= date('now', 'localtime', 'start of month')" },
            { "Z5", "DateCreated < date('now', 'localtime', '-1 month')" }
        };

        /// <summary>
        /// 页面的条件where与分组键（逗号分隔，如"AppCode-C001,X2,Y1"）的条件合成的SQL条件，渠道代码为参数@p0（见AppCode）
        /// </summary>
        public static string ToCondition(string where, string groups)
        {
            // Keys are joined with AND, so two status keys such as Y1,Y3 match no row, and AppCode
            // keys and unknown keys add nothing. Example: where "Amount > 10" with
            // "AppCode-C001,X2" gives the channel clause AND (Amount > 10) AND IsDRP = 0.
            var parts = new List<string> { "(@p0 = '' OR @p0 = 'PLATFORM' OR AppCode = @p0)" };
            if (!string.IsNullOrWhiteSpace(where))
            {
                // where goes in verbatim as SQL text, wrapped in parentheses so that an OR inside
                // it stays inside the AND chain.
                parts.Add("(" + where + ")");
            }
            string condition;
            foreach (string key in Keys(groups))
            {
                if (Conditions.TryGetValue(key, out condition))
                {
                    parts.Add(condition);
                }
            }
            return string.Join(" AND ", parts);
        }

        /// <summary>
        /// 分组键中的渠道代码，没有时为空串
        /// </summary>
        public static string AppCode(string groups)
        {
            // The first AppCode- key wins; keys are trimmed, so " AppCode-C001" still matches, but
            // matching is case-sensitive.
            string key = Keys(groups).FirstOrDefault(k => k.StartsWith("AppCode-"));
            return key == null ? "" : key.Substring("AppCode-".Length);
        }

        private static IEnumerable<string> Keys(string groups)
        {
            return (groups ?? "").Split(',').Select(g => g.Trim());
        }
    }
}

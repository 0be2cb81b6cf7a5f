/*
 * Lists and deletes visitor messages. Counts and pages read the MessageManageReport view with a
 * condition built from the caller's clause and tab names, while deletion only sets a flag on
 * LeaveMessage rows. Both queries start from LeaveMessage_IsDel = 0, so flagged messages drop out
 * of every list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.MetaData.WeiXin.Report;
using MIDENIA.Portal.WeiXin.Services.Interfaces;

namespace MIDENIA.Portal.WeiXin.Services
{
    /// <summary>
    /// 留言服务
    /// </summary>
    public class LeaveMessageService : Service<LeaveMessage>, ILeaveMessageService
    {
        /// <summary>
        /// 留言的页签：Tab-n未回复、Tab-y已回复；Date1今天、Date2昨天、Date3前天、Date4本周、Date5本周以前
        /// </summary>
        private static readonly Dictionary<string, string> Groups = new Dictionary<string, string>
        {
            { "Tab-n", "ID IS NULL" },
            { "Tab-y", "ID IS NOT NULL" },
            { "Date1", "date(CreateDate) = date('now', 'localtime')" },
            { "Date2", "date(CreateDate) = date('now', 'localtime', '-1 day')" },
            { "Date3", "date(CreateDate) = date('now', 'localtime', '-2 day')" },
            { "Date4", "date(CreateDate) >= date('now', 'localtime', '-6 day', 'weekday 1')" },
            { "Date5", "date(CreateDate) < date('now', 'localtime', '-6 day', 'weekday 1')" }
        };

        /// <summary>
        /// Builds the WHERE text from the caller's clause and the tabs. Unknown tabs are ignored
        /// and a repeated tab is appended again. For example, "Tab-n,Date1" gives
        /// "LeaveMessage_IsDel = 0 AND ID IS NULL AND date(CreateDate) = date('now', 'localtime')".
        /// </summary>
        private static string Condition(string where, string groups)
        {
            // The caller's clause is wrapped in parentheses so an OR inside it stays inside it.
            string condition = "LeaveMessage_IsDel = 0" + (string.IsNullOrEmpty(where) ? "" : " AND (" + where + ")");
            foreach (string group in (groups ?? "").Split(','))
            {
                if (Groups.ContainsKey(group))
                {
                    condition += " AND " + Groups[group];
                }
            }
            return condition;
        }

        /// <summary>
        /// 未删除的留言中满足条件和页签的条数
        /// </summary>
        public int GetQueryCount(string where, string groups)
        {
            using (var connection = Database.Open())
            {
                // Runs a raw COUNT on the view's table with the same condition the list uses, so
                // the count and the list agree; the date tabs rely on SQLite date functions.
                return Convert.ToInt32(Database.Command(connection, "SELECT COUNT(*) FROM " + Repository<MessageManageReport>.TableName
                    + " WHERE " + Condition(where, groups)).ExecuteScalar());
            }
        }

        public List<MessageManageReport> GetMessageManageList(string where, string groups, int pageSize, int pageIndex, out int total)
        {
            // Newest messages come first, ordered by LeaveMessageID.
            return new Repository<MessageManageReport>().GetPaged(Condition(where, groups), "LeaveMessageID DESC", pageSize, pageIndex, out total);
        }

        /// <summary>
        /// 删除留言（标为已删除），返回删除的条数
        /// </summary>
        public int RemoveLeaveMessageByIDs(List<int> ids)
        {
            // Messages already deleted are skipped, so the result counts only newly flagged rows;
            // IDs that are not found are ignored.
            foreach (LeaveMessage message in Repository.Filter(x => ids.Contains(x.ID) && !x.IsDel))
            {
                message.IsDel = true;
            }
            return Repository.SaveChanges();
        }
    }
}

/*
 * Handles article groups through ArticleGroupRepository, with Filter returning a list. It also
 * builds the help-center article list: a SQL query runs the caller's where, then Group- and
 * AppCode- tab filters, sorting and paging are applied in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.DRP.Model;
using MIDENIA.MetaData.DRP.Report;
using MIDENIA.Service.DRP.Data;
using MIDENIA.Service.DRP.Services.Interfaces;

namespace MIDENIA.Service.DRP.Services
{
    public class ArticleGroupService : Service<ArticleGroup>, IArticleGroupService
    {
        public ArticleGroupService()
            : base(new ArticleGroupRepository())
        {
        }

        /// <summary>
        /// Hides the base Filter, so calls made through the base type still get the base result.
        /// </summary>
        public new List<ArticleGroup> Filter(Expression<Func<ArticleGroup, bool>> predicate)
        {
            return base.Filter(predicate).ToList();
        }

        /// <summary>
        /// 一页帮助文章，满足SQL条件where；页签分组"Group-5"只取分组5的，"AppCode-C001"只取该渠道的；排序值大的在前
        /// </summary>
        public List<HelpDoc> GetArticleGroupList(string where, string groups, int pageSize, int pageIndex, out int total)
        {
            string sql = "SELECT * FROM " + Repository<HelpDoc>.TableName + (string.IsNullOrWhiteSpace(where) ? "" : " WHERE " + where);
            IEnumerable<HelpDoc> docs = new Repository<HelpDoc>().Query(sql);
            foreach (string group in (groups ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // The value is the text after the first hyphen, so Group-5 gives 5. A key without
                // a hyphen stays whole and matches neither prefix.
                string value = group.Substring(group.IndexOf('-') + 1);
                if (group.StartsWith("Group-"))
                {
                    // Group IDs are compared as text, so Group-05 does not match group 5.
                    docs = docs.Where(d => d.SysGroupID.ToString() == value);
                }
                else if (group.StartsWith("AppCode-"))
                {
                    docs = docs.Where(d => d.ChannelCode == value);
                }
            }
            // Higher SortOrder comes first, with ties broken by the higher ArticleID. total is
            // taken before paging, and pageIndex below 1 counts as 1.
            var list = docs.OrderByDescending(d => d.SortOrder).ThenByDescending(d => d.ArticleID).ToList();
            total = list.Count;
            return list.Skip(Math.Max(pageIndex - 1, 0) * pageSize).Take(pageSize).ToList();
        }
    }
}

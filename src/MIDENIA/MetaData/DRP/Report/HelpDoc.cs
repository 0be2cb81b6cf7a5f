/*
 * A help article list row that joins an article with its group. GroupName and ChannelCode come
 * from the group, and SortOrder orders articles within it.
 */
using System;

namespace MIDENIA.MetaData.DRP.Report
{
    /// <summary>
    /// 帮助文章列表：帮助中心分组（Type L）中的文章
    /// </summary>
    public class HelpDoc
    {
        public int ArticleID { get; set; }

        public string Title { get; set; }

        public int SysGroupID { get; set; }

        public string GroupName { get; set; }

        public string ChannelCode { get; set; }

        public int SortOrder { get; set; }

        public DateTime DateModified { get; set; }
    }
}

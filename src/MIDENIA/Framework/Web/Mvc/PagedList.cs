/*
 * One page of items, with its page index, total record count and page count, for list views.
 */
using System.Collections.Generic;

namespace MIDENIA.Framework.Web.Mvc
{
    /// <summary>
    /// 分页列表：一页的数据和分页信息
    /// </summary>
    public class PagedList<T>
    {
        public int CurrentPageIndex { get; set; }

        public IList<T> DataSource { get; set; }

        public int TotalRecords { get; set; }

        public int PagesNumber { get; set; }
    }
}

/*
 * A paged result envelope for distributor reports. With 20 rows per page, a RowsCount of 45 means
 * 3 pages, and the last page holds 5 entries.
 */
using System.Collections.Generic;
using MIDENIA.MetaData.Customer.View;

namespace MIDENIA.MetaData.Custom
{
    /// <summary>
    /// 分销商查询结果：ErrorCode为Status.Success时Entities为一页分销商，RowsCount为总数
    /// </summary>
    public class CustomerDistributionReportResponse
    {
        public int ErrorCode { get; set; }

        public List<CustomerDistributionReport> Entities { get; set; }

        public int RowsCount { get; set; }
    }
}

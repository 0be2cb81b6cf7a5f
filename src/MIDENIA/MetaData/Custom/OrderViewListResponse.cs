/*
 * A paged order result with the same shape as the distributor response: integer ErrorCode, one
 * page in Entities, and the total in RowsCount.
 */
using System.Collections.Generic;
using MIDENIA.MetaData.Order.View;

namespace MIDENIA.MetaData.Custom
{
    /// <summary>
    /// 订单查询结果：ErrorCode为Status.Success时Entities为一页订单，RowsCount为总数
    /// </summary>
    public class OrderViewListResponse
    {
        public int ErrorCode { get; set; }

        public List<OrderView> Entities { get; set; }

        public int RowsCount { get; set; }
    }
}

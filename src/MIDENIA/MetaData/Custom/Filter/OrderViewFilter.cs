/*
 * Order query criteria. OrderNumbers, SearchName and IsDRP narrow the set of orders. The IsLoad
 * flags only widen what each returned order carries, and PageNum with PageSize picks the page.
 */
using System.Collections.Generic;

namespace MIDENIA.MetaData.Custom.Filter
{
    /// <summary>
    /// 订单查询条件：OrderNumbers为要查的订单号，SearchName为订单号中的文字，IsDRP只查分销订单；
    /// IsLoadExtra时带出发货单和商品，IsLoadDrpCustomerName、IsLoadShopName时带出分销商名称、渠道名称；PageNum从1起
    /// </summary>
    public class OrderViewFilter
    {
        public List<string> OrderNumbers { get; set; }

        public string SearchName { get; set; }

        public bool IsDRP { get; set; }

        public bool IsLoadExtra { get; set; }

        public bool IsLoadDrpCustomerName { get; set; }

        public bool IsLoadShopName { get; set; }

        public int PageSize { get; set; }

        /// <summary>
        /// Counted from 1, so page 2 at a PageSize of 10 covers rows 11 to 20.
        /// </summary>
        public int PageNum { get; set; }

        public int Type { get; set; }
    }
}

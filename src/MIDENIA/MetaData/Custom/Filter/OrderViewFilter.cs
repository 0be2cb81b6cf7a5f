using System.Collections.Generic;

namespace MIDENIA.MetaData.Custom.Filter
{
    /// <summary>
    /// 订单查询条件：OrderNumbers为要查的订单号，IsLoadExtra时带出发货单和商品，IsLoadShopName时带出渠道名称；
    /// PageNum从1起
    /// </summary>
    public class OrderViewFilter
    {
        public List<string> OrderNumbers { get; set; }

        public bool IsLoadExtra { get; set; }

        public bool IsLoadShopName { get; set; }

        public int PageNum { get; set; }

        public int PageSize { get; set; }
    }
}

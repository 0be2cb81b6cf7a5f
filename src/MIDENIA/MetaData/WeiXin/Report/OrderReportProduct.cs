/*
 * Flat view row for each product, holding its name and outer code, units sold, sales amount and
 * number of orders.
 */
namespace MIDENIA.MetaData.WeiXin.Report
{
    /// <summary>
    /// 商品销售排行（报表视图）：已付款订单中各商品的销量和销售额
    /// </summary>
    public class OrderReportProduct
    {
        public string ProductName { get; set; }

        public string OuterCode { get; set; }

        public int SaleCount { get; set; }

        public decimal SaleAmount { get; set; }

        public int OrderCount { get; set; }
    }
}

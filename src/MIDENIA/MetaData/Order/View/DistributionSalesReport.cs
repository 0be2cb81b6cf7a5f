/*
 * Aggregate row per distributor; OrderCount and SalesAmount arrive already computed, as this class
 * only carries values.
 */
namespace MIDENIA.MetaData.Order.View
{
    /// <summary>
    /// 分销商的销售：经分销商成交的订单数和金额
    /// </summary>
    public class DistributionSalesReport
    {
        public int ID { get; set; }

        public string Account { get; set; }

        public string ShopName { get; set; }

        public int OrderCount { get; set; }

        public decimal SalesAmount { get; set; }
    }
}

/*
 * Like the amount report but counting items; the yyyy-MM-dd day string sorts chronologically as
 * text.
 */
namespace MIDENIA.MetaData.Order.Report
{
    /// <summary>
    /// 一天（yyyy-MM-dd）已付款订单的商品件数
    /// </summary>
    public class OrderProductCountByDay
    {
        public string rowCreatedDate { get; set; }

        public int ProductCount { get; set; }
    }
}

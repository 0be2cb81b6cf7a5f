/*
 * The day key is a string, not a DateTime, and it sorts chronologically as text only in yyyy-MM-dd
 * form.
 */
namespace MIDENIA.MetaData.Order.Report
{
    /// <summary>
    /// 一天（yyyy-MM-dd）已付款订单的金额
    /// </summary>
    public class OrderAmountByDay
    {
        public string rowCreatedDate { get; set; }

        public decimal Amount { get; set; }
    }
}

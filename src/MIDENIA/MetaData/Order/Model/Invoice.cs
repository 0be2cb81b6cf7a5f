/*
 * Shipping document record for one order, joined to Order through the OrderNumber string rather
 * than a numeric order ID; the receiving fields are plain strings with no format checks.
 */
namespace MIDENIA.MetaData.Order.Model
{
    /// <summary>
    /// 订单的发票
    /// </summary>
    public class Invoice
    {
        public int ID { get; set; }

        public string OrderNumber { get; set; }

        /// <summary>
        /// 收件人信息；OrderCode为印在面单上的订单编号，Code为发货单号
        /// </summary>
        public string OrderCode { get; set; }

        public string Code { get; set; }

        public string ReceivingName { get; set; }

        public string ReceivingMobilePhone { get; set; }

        public string ReceivingPostCode { get; set; }

        public string ReceivingAddress { get; set; }

        public string Remark { get; set; }
    }
}

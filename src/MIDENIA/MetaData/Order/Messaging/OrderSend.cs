/*
 * Carries one shipment's order number, carrier name and tracking number as plain strings with no
 * checks.
 */
namespace MIDENIA.MetaData.Order.Messaging
{
    /// <summary>
    /// 发货：订单以物流公司ExpressName、运单号ExpressNumber发出
    /// </summary>
    public class OrderSend
    {
        public string OrderNumber { get; set; }

        public string ExpressName { get; set; }

        public string ExpressNumber { get; set; }
    }
}

/*
 * One product line of an order, linked by the OrderNumber string; price, quantity and commission
 * are stored as given, with no line total computed here.
 */
namespace MIDENIA.MetaData.Order.Model
{
    /// <summary>
    /// 订单中的商品
    /// </summary>
    public class OrderProduct
    {
        public int ID { get; set; }

        public string OrderNumber { get; set; }

        public string ProductName { get; set; }

        /// <summary>
        /// 商家编码
        /// </summary>
        public string OuterCode { get; set; }

        public decimal Price { get; set; }

        public int Quantity { get; set; }

        /// <summary>
        /// 分销商的佣金
        /// </summary>
        public decimal CommissionAmount { get; set; }
    }
}

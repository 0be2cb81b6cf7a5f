namespace MIDENIA.MetaData.Order.Model
{
    /// <summary>
    /// 订单，Source为下单的渠道
    /// </summary>
    public class Order
    {
        public int ID { get; set; }

        public string OrderNumber { get; set; }

        public string Source { get; set; }
    }
}

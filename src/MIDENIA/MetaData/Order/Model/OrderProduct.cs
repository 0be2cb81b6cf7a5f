namespace MIDENIA.MetaData.Order.Model
{
    /// <summary>
    /// 订单中的商品
    /// </summary>
    public class OrderProduct
    {
        public int ID { get; set; }

        public string OrderNumber { get; set; }
    }
}

namespace MIDENIA.MetaData.Order.Model
{
    /// <summary>
    /// 订单的发票
    /// </summary>
    public class Invoice
    {
        public int ID { get; set; }

        public string OrderNumber { get; set; }
    }
}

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

        public int CustomerID { get; set; }

        /// <summary>
        /// 经其成交的分销商（客户ID），直销订单为0
        /// </summary>
        public int DrpCustomerID { get; set; }

        public decimal Amount { get; set; }

        /// <summary>
        /// 运费备注
        /// </summary>
        public string Comment { get; set; }
    }
}

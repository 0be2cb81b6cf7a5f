namespace MIDENIA.MetaData.Customer.Report
{
    /// <summary>
    /// 客户及其消费（视图V5ESB_Customer_CustomerReport）：ConsumeTimes为未关闭的订单数，ConsumeAmount为其金额
    /// </summary>
    public class CustomerReport
    {
        public int ID { get; set; }

        public string Source { get; set; }

        public int RoleID { get; set; }

        public int ConsumeTimes { get; set; }

        public decimal ConsumeAmount { get; set; }
    }
}

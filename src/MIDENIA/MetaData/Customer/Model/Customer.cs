namespace MIDENIA.MetaData.Customer.Model
{
    /// <summary>
    /// 客户：Source为注册的渠道，RoleID见CustomerRole
    /// </summary>
    public class Customer
    {
        public int ID { get; set; }

        public string Source { get; set; }

        public int RoleID { get; set; }
    }
}

/*
 * A minimal account record tying an account ID to one CustomerID.
 */
namespace MIDENIA.MetaData.Customer.Model
{
    /// <summary>
    /// 客户的账户
    /// </summary>
    public class Account
    {
        public int ID { get; set; }

        public int CustomerID { get; set; }
    }
}

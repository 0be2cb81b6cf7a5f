/*
 * A minimal transaction record tying an ID to one CustomerID.
 */
namespace MIDENIA.MetaData.Customer.Model
{
    /// <summary>
    /// 客户的交易
    /// </summary>
    public class Transaction
    {
        public int ID { get; set; }

        public int CustomerID { get; set; }
    }
}

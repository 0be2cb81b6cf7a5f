/*
 * Holds one customer's cash balance as a decimal, so amounts stay exact to the cent.
 */
namespace MIDENIA.MetaData.Customer.Model
{
    /// <summary>
    /// 分销会员的现金账户：Amount为可提现的余额
    /// </summary>
    public class CustomerCashAccount
    {
        public int ID { get; set; }

        public int CustomerID { get; set; }

        public decimal Amount { get; set; }
    }
}

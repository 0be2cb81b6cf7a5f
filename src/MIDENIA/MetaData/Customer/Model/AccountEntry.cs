/*
 * One ledger entry for a customer. Amount is a decimal, so sums stay exact to the cent with no
 * floating-point rounding.
 */
using System;

namespace MIDENIA.MetaData.Customer.Model
{
    /// <summary>
    /// 客户账户的交易流水
    /// </summary>
    public class AccountEntry
    {
        public int ID { get; set; }

        public int CustomerID { get; set; }

        public decimal Amount { get; set; }

        public DateTime TradeDate { get; set; }
    }
}

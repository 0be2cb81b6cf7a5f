/*
 * Withdrawal limits. IntTimes and Day are nullable ints, so null means no limit, which is distinct
 * from 0.
 */
namespace MIDENIA.MetaData.Customer.Model
{
    /// <summary>
    /// 提现规则：最低提现金额，每次提现的次数和间隔天数（为空时不限）
    /// </summary>
    public class SetCommission
    {
        public decimal MinaAmountCash { get; set; }

        public int? IntTimes { get; set; }

        public int? Day { get; set; }
    }
}

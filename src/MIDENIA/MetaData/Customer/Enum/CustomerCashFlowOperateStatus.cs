/*
 * Withdrawal states. An unset int Status defaults to 0, which reads as UnderReview.
 */
namespace MIDENIA.MetaData.Customer.Enum
{
    /// <summary>
    /// 提现申请的状态
    /// </summary>
    public enum CustomerCashFlowOperateStatus
    {
        UnderReview = 0,
        WithdrawSuccess = 1,
        WithdrawFail = 2
    }
}

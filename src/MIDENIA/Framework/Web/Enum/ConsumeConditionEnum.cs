/*
 * Lottery trade conditions: single-order amount, total amount, or order count.
 */
namespace MIDENIA.Framework.Web.Enum
{
    /// <summary>
    /// 抽奖的交易条件：单笔金额、累计金额、累计次数
    /// </summary>
    public enum ConsumeConditionEnum
    {
        ComsumeForSingle,
        ComsumeForSum,
        ComsumeForTimes
    }
}

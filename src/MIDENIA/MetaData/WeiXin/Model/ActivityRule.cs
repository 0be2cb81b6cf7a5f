/*
 * One rule of an activity, linked by ActivItyAwardsID as spelled; RuleAmount is a decimal for
 * money, while DrawTime and Member are plain ints.
 */
namespace MIDENIA.MetaData.WeiXin.Model
{
    /// <summary>
    /// 活动的抽奖规则：RuleConditionID 1交易(RuleID 1单笔、2累计金额、3累计次数)、2充值、3会员
    /// </summary>
    public class ActivityRule
    {
        public int ID { get; set; }

        public int ActivItyAwardsID { get; set; }

        public int RuleConditionID { get; set; }

        public int RuleID { get; set; }

        public decimal RuleAmount { get; set; }

        public int DrawTime { get; set; }

        public int Member { get; set; }
    }
}

/*
 * Bundles one activity with its awards and rules; ActivityAwardsService reads and writes all three
 * together and treats null lists as empty.
 */
using System.Collections.Generic;
using MIDENIA.MetaData.WeiXin.Model;

namespace MIDENIA.MetaData.WeiXin.Report
{
    /// <summary>
    /// 抽奖活动及其奖项和抽奖规则
    /// </summary>
    public class AwardReport
    {
        public ActivityAwards activityAwards { get; set; }

        public List<Award> awardList { get; set; }

        public List<ActivityRule> activityRule { get; set; }
    }
}

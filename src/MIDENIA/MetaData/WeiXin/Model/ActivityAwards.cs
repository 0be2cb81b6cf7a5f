/*
 * Lottery activity with start and finish dates and an optional material link; MaterialManageID is
 * nullable, so null means no material, and nothing here keeps StartDate before FinishDate.
 */
using System;

namespace MIDENIA.MetaData.WeiXin.Model
{
    /// <summary>
    /// 抽奖活动：类型名为大转盘、砸金蛋、刮刮乐或九宫格
    /// </summary>
    public class ActivityAwards
    {
        public int ID { get; set; }

        public string AwardsName { get; set; }

        public string ActivityTypeName { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime FinishDate { get; set; }

        /// <summary>
        /// 活动说明
        /// </summary>
        public string AwardContentName { get; set; }

        /// <summary>
        /// 活动的图文素材
        /// </summary>
        public int? MaterialManageID { get; set; }
    }
}

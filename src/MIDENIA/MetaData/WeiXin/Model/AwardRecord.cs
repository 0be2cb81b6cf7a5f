/*
 * Plain row for one prize won by a customer in an activity. It holds the activity's name and dates
 * and the prize's grade, name, type and price next to the IDs. It also carries a usage window, an
 * issue date, delivery contact details and audit dates.
 */
using System;

namespace MIDENIA.MetaData.WeiXin.Model
{
    /// <summary>
    /// 中奖记录，状态见AwardRecordState，收货人信息在领奖时填入
    /// </summary>
    public class AwardRecord
    {
        public int ID { get; set; }

        public int ActivityID { get; set; }

        public string ActivityName { get; set; }

        public DateTime ActivityStartDate { get; set; }

        public DateTime ActivityEndDate { get; set; }

        public string AwardGrade { get; set; }

        public string AwardName { get; set; }

        public string AwardTypeName { get; set; }

        public decimal AwardPrice { get; set; }

        public int AwardState { get; set; }

        public int CustomerID { get; set; }

        /// <summary>
        /// Nullable, like GiveOutAwardDate, so a record can exist with no usage window set.
        /// </summary>
        public DateTime? UseStartDate { get; set; }

        public DateTime? UseEndDate { get; set; }

        public DateTime? GiveOutAwardDate { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Spelled Moblie here and in AwardsManageView, so keep both names in step if either is
        /// renamed.
        /// </summary>
        public string Moblie { get; set; }

        public string AddressInfo { get; set; }

        public string Remark { get; set; }

        public DateTime CreateDate { get; set; }

        public DateTime ModifyDate { get; set; }
    }
}

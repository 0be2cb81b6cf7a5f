/*
 * Flat row for the prize center list. It joins an award record's winner and delivery fields with
 * the winner's WeChat nickname, and leaves out the activity dates, prize price and usage window.
 */
using System;

namespace MIDENIA.MetaData.WeiXin.Model
{
    /// <summary>
    /// 奖品中心的中奖记录（报表视图，含中奖的微信用户昵称）
    /// </summary>
    public class AwardsManageView
    {
        public int ID { get; set; }

        public int ActivityID { get; set; }

        public string ActivityName { get; set; }

        public string AwardGrade { get; set; }

        public string AwardName { get; set; }

        public int AwardState { get; set; }

        public int CustomerID { get; set; }

        public string NickName { get; set; }

        public string Name { get; set; }

        public string Moblie { get; set; }

        public string AddressInfo { get; set; }

        public string Remark { get; set; }

        public DateTime CreateDate { get; set; }

        /// <summary>
        /// Nullable as in AwardRecord, so rows with no issue date carry null.
        /// </summary>
        public DateTime? GiveOutAwardDate { get; set; }
    }
}

/*
 * Plain row for one prize tier of a lottery activity. ActivityAwardsService.SaveAwardsAndRules
 * resets ID to 0 and sets ActivityAwardsID to the owning activity before inserting it.
 */
namespace MIDENIA.MetaData.WeiXin.Model
{
    /// <summary>
    /// 活动的奖项：PrizeID 1为商品、2为优惠券；有效期StartDate/FinishDate为日期或"无"
    /// </summary>
    public class Award
    {
        public int ID { get; set; }

        public int ActivityAwardsID { get; set; }

        public string AwardGrade { get; set; }

        public int? PrizeID { get; set; }

        public string PrizeName { get; set; }

        public string CommodityName { get; set; }

        public decimal? CommodityPrice { get; set; }

        public string PrizeProbability { get; set; }

        public int? LeftAwardsNumber { get; set; }

        /// <summary>
        /// Text rather than DateTime, so a non-date marker can sit alongside real dates here and in
        /// FinishDate.
        /// </summary>
        public string StartDate { get; set; }

        public string FinishDate { get; set; }
    }
}

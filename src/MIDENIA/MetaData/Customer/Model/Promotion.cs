/*
 * A promotion rule that uses single-letter string codes for Type, ItemScope and Status. For
 * item-level promotions, the per-product prices live in PromotionItem rows keyed by PromotionID.
 * ChannelCode, SaleType and GradeID together narrow who the promotion applies to. Discount counts
 * tenths, so 8 turns a 200 order into 160.
 */
using System;

namespace MIDENIA.MetaData.Customer.Model
{
    /// <summary>
    /// 促销活动：Type为C折扣、D减价；ItemScope为A整单(全部商品)、P单品(见PromotionItem)；Status为N正常、C已关闭；
    /// SaleType为0全部、1直销、7分销；ChannelCode为空时全网店铺，GradeID为0时所有会员等级；MessageID为短信模板
    /// </summary>
    public class Promotion
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public string Type { get; set; }

        public string ItemScope { get; set; }

        public string ChannelCode { get; set; }

        public int SaleType { get; set; }

        public int GradeID { get; set; }

        public int RoleID { get; set; }

        /// <summary>
        /// 整单折扣，几折(如8为八折)
        /// </summary>
        public decimal Discount { get; set; }

        /// <summary>
        /// 整单减价金额
        /// </summary>
        public decimal Reduction { get; set; }

        public string Tag { get; set; }

        public int MessageID { get; set; }

        public string Status { get; set; }

        public DateTime DateStart { get; set; }

        public DateTime DateEnd { get; set; }

        /// <summary>
        /// DateTime is not nullable, so an open promotion still holds a value here, which is
        /// DateTime.MinValue unless set.
        /// </summary>
        public DateTime DateClosed { get; set; }

        public string CreatedBy { get; set; }

        public DateTime DateCreated { get; set; }

        public string ModifiedBy { get; set; }

        public DateTime DateModified { get; set; }
    }
}

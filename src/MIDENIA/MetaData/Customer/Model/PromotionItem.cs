/*
 * Per-product pricing for a promotion. CurrentPrice is stored, not computed; for example, an
 * OriginalPrice of 50 at Discount 8 corresponds to 40, and a Reduction of 5 to 45.
 */
using System;

namespace MIDENIA.MetaData.Customer.Model
{
    /// <summary>
    /// 单品促销的商品：原价、折扣(几折)或减价，及促销价
    /// </summary>
    public class PromotionItem
    {
        public int PromotionID { get; set; }

        public int ProductID { get; set; }

        public decimal OriginalPrice { get; set; }

        public decimal Discount { get; set; }

        public decimal Reduction { get; set; }

        public decimal CurrentPrice { get; set; }

        public string CreatedBy { get; set; }

        public DateTime DateCreated { get; set; }

        public string ModifiedBy { get; set; }

        public DateTime DateModified { get; set; }
    }
}

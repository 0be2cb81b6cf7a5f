/*
 * Category record per channel with SEO text, ordering and tree fields, soft deletion by IsDel, and
 * audit dates.
 */
using System;

namespace MIDENIA.MetaData.Product.Model
{
    /// <summary>
    /// 渠道的店铺分类；CommissionRate为返点率，NextCommissionRate为下级返点率
    /// </summary>
    public class ProductCategory
    {
        public int ID { get; set; }

        public string ChannelCode { get; set; }

        public string Name { get; set; }

        public int ParentID { get; set; }

        public int ProductTypeID { get; set; }

        public string SEOTitle { get; set; }

        public string SEOKeyword { get; set; }

        public string SEODescription { get; set; }

        public int Depth { get; set; }

        public int Odr { get; set; }

        public long TBCID { get; set; }

        public int Status { get; set; }

        public bool IsDel { get; set; }

        /// <summary>
        /// Decimal rates with no range check here; nothing ties CommissionRate and
        /// NextCommissionRate to each other.
        /// </summary>
        public decimal CommissionRate { get; set; }

        public decimal NextCommissionRate { get; set; }

        public DateTime rowCreatedDate { get; set; }

        public DateTime rowModifiedDate { get; set; }
    }
}

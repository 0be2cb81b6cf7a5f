/*
 * The same price fields as PromotionItem plus the product's Name and OuterCode, so one row is
 * enough to render a promoted product.
 */
namespace MIDENIA.MetaData.Customer.Report
{
    /// <summary>
    /// 促销商品报表：Name等为商品的，商品已删除时为null
    /// </summary>
    public class PromotionItemReport
    {
        public int PromotionID { get; set; }

        public int ProductID { get; set; }

        public string Name { get; set; }

        public string OuterCode { get; set; }

        public decimal OriginalPrice { get; set; }

        public decimal Discount { get; set; }

        public decimal Reduction { get; set; }

        public decimal CurrentPrice { get; set; }
    }
}

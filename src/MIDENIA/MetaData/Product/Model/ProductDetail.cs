/*
 * One SKU of a product, linked by ProductID.
 */
namespace MIDENIA.MetaData.Product.Model
{
    /// <summary>
    /// 商品明细(SKU)：MarketPrice为"价格"或"最低价~最高价"
    /// </summary>
    public class ProductDetail
    {
        public int ID { get; set; }

        public int ProductID { get; set; }

        public string GoodsNo { get; set; }

        /// <summary>
        /// 规格，如"红色;XL"
        /// </summary>
        public string Specification { get; set; }

        public decimal SalesPrice { get; set; }

        /// <summary>
        /// A string, not a number, so a range such as "80~120" fits; parse it before doing
        /// arithmetic.
        /// </summary>
        public string MarketPrice { get; set; }

        public int Stock { get; set; }
    }
}

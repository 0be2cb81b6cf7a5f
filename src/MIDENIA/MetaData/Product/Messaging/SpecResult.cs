/*
 * One specification row linking ProductID to ProductDetailID, with the spec text and its sales
 * price.
 */
namespace MIDENIA.MetaData.Product.Messaging
{
    /// <summary>
    /// 商品的一个规格（商品明细）
    /// </summary>
    public class SpecResult
    {
        public int ProductID { get; set; }

        public int ProductDetailID { get; set; }

        public string Specification { get; set; }

        public decimal SalesPrice { get; set; }
    }
}

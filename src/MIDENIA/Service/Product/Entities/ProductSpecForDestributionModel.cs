/*
 * Carries one product detail's ID, its specification and goods number, and its sales price in a
 * given channel.
 */
namespace MIDENIA.Service.Product.Entities
{
    /// <summary>
    /// 分销用的商品明细规格和它在渠道中的售价
    /// </summary>
    public class ProductSpecForDestributionModel
    {
        public int ProductDetailID { get; set; }

        public string Specification { get; set; }

        public string GoodsNo { get; set; }

        public decimal SalesPrice { get; set; }
    }
}

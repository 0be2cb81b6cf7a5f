/*
 * A product together with its details and per-channel rows.
 */
using System.Collections.Generic;
using MIDENIA.MetaData.Product.Model;

namespace MIDENIA.MetaData.Product.View
{
    /// <summary>
    /// 商品及其明细、各渠道的商品和明细价格
    /// </summary>
    public class ProductView
    {
        public ProductView()
        {
            // All three lists are created empty so callers can add or enumerate without null
            // checks; Product itself stays null until set.
            ProductDetails = new List<ProductDetail>();
            ChannelProducts = new List<ProductInChannel>();
            ChannelItems = new List<ItemInChannel>();
        }

        /// <summary>
        /// Written as Model.Product because inside MIDENIA.MetaData.Product.View the plain name
        /// Product resolves to the namespace.
        /// </summary>
        public Model.Product Product { get; set; }

        public List<ProductDetail> ProductDetails { get; set; }

        public List<ProductInChannel> ChannelProducts { get; set; }

        public List<ItemInChannel> ChannelItems { get; set; }
    }
}

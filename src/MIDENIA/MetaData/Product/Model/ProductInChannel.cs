/*
 * Per-channel price for one SKU, found by ProductID, ProductDetailID and ChannelCode, with IsDel
 * marking removal.
 */
namespace MIDENIA.MetaData.Product.Model
{
    /// <summary>
    /// 渠道中的商品明细(SKU)价格
    /// </summary>
    public class ProductInChannel
    {
        public int ID { get; set; }

        public int ProductID { get; set; }

        public int ProductDetailID { get; set; }

        public string ChannelCode { get; set; }

        public string GoodsNo { get; set; }

        public decimal SalesPrice { get; set; }

        public bool IsDel { get; set; }
    }
}

/*
 * Link row between a product and a category in one channel; it has no ID of its own.
 */
namespace MIDENIA.MetaData.Product.Model
{
    /// <summary>
    /// 商品所在的店铺分类
    /// </summary>
    public class ProductInCategory
    {
        public int ProductID { get; set; }

        public int CategoryID { get; set; }

        public string ChannelCode { get; set; }
    }
}

/*
 * Minimal cart entry holding only an ID and a channel code.
 */
namespace MIDENIA.MetaData.Order.Model
{
    /// <summary>
    /// 购物车中的商品
    /// </summary>
    public class Cart
    {
        public int ID { get; set; }

        public string ChannelCode { get; set; }
    }
}

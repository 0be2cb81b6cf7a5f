/*
 * Per-channel price multiplier.
 */
namespace MIDENIA.MetaData.Product.Messaging
{
    /// <summary>
    /// 渠道售价 = 商品售价 × Rate
    /// </summary>
    public class ChannelPriceRate
    {
        public ChannelPriceRate()
        {
            // Default 1 keeps the product price unchanged: 50 × 1 = 50, while 1.2 would give 60.
            Rate = 1;
        }

        public string ChannelCode { get; set; }

        public decimal Rate { get; set; }
    }
}

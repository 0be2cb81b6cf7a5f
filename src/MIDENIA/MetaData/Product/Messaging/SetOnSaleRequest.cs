/*
 * Request body pairing product IDs with per-channel ChannelPriceRate entries, whose Rate defaults
 * to 1; both lists start null.
 */
using System.Collections.Generic;

namespace MIDENIA.MetaData.Product.Messaging
{
    /// <summary>
    /// 上架请求：把MultiProductID中的商品按各渠道的价格比例发布到渠道并上架
    /// </summary>
    public class SetOnSaleRequest
    {
        public List<int> MultiProductID { get; set; }

        public List<ChannelPriceRate> ChannelPriceRates { get; set; }
    }
}

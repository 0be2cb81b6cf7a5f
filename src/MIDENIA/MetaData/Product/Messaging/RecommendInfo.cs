/*
 * Names one channel and the product IDs to recommend into it; the ID list starts null.
 */
using System.Collections.Generic;

namespace MIDENIA.MetaData.Product.Messaging
{
    /// <summary>
    /// 推荐到渠道的商品
    /// </summary>
    public class RecommendInfo
    {
        public string ChannelCode { get; set; }

        public List<int> MultiProductID { get; set; }
    }
}

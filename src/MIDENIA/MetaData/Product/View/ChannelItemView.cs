/*
 * Wraps one ItemInChannel; the property starts null until assigned.
 */
using MIDENIA.MetaData.Product.Model;

namespace MIDENIA.MetaData.Product.View
{
    /// <summary>
    /// 发布到单个渠道的商品
    /// </summary>
    public class ChannelItemView
    {
        public ItemInChannel ChannelItem { get; set; }
    }
}

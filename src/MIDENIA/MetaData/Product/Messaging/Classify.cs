/*
 * Summary row pairing a channel code and title with a count; no logic.
 */
namespace MIDENIA.MetaData.Product.Messaging
{
    /// <summary>
    /// 渠道及其店铺分类数
    /// </summary>
    public class Classify
    {
        public string ChannelCode { get; set; }

        public string Title { get; set; }

        public int Count { get; set; }
    }
}

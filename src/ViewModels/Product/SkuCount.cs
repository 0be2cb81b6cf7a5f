/*
 * Pairs a channel code with an integer SKU count. An unset instance reads null and 0.
 */
namespace MIDENIA.App.BMC.UI.ViewModels.Product
{
    public class SkuCount
    {
        private string channelCode;

        public string ChannelCode
        {
            get { return channelCode; }
            set { channelCode = value; }
        }

        private int skuCounts;

        public int SkuCounts
        {
            get { return skuCounts; }
            set { skuCounts = value; }
        }
    }
}

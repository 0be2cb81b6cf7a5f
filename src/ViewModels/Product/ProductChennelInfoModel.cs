/*
 * Summarises one product on one sales channel: code and name, SKU count, state, sales figures,
 * price range, stock and item ID.
 */
namespace MIDENIA.App.BMC.UI.ViewModels.Product
{
    public class ProductChennelInfoModel
    {
        public string ChannelCode { get; set; }

        public string ChannelName { get; set; }

        public int SKUCount { get; set; }

        public short State { get; set; }

        /// <summary>
        /// SoldCount and SoldTotalMoney are strings, unlike the decimal TotalStock, so they need
        /// parsing before arithmetic.
        /// </summary>
        public string SoldCount { get; set; }

        public string PriceRange { get; set; }

        public string SoldTotalMoney { get; set; }

        public decimal TotalStock { get; set; }

        public string Numiid { get; set; }

    }
}

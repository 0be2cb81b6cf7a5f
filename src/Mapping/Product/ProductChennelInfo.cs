/*
 * Builds one sales-channel summary row per channel that still has non-deleted rows for the
 * product. Rows come from ChannelProducts when specifications are enabled, or from ChannelItems
 * for a unified price. Each row takes its channel name from the list of opened shops and its
 * on/off state from the item-in-channel repository. Its price range comes from the same rows that
 * were counted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MIDENIA.App.BMC.UI.ViewModels.Product;
using MIDENIA.MetaData.Product.Model;
using MIDENIA.MetaData.Product.View;
using MIDENIA.Service.Market.Services;
using MIDENIA.Service.Product.Repositories;
using MIDENIA.Service.Product.Services;

namespace MIDENIA.App.BMC.UI.Mapping.Product
{
    /// <summary>
    /// 映射器-产品销售渠道信息
    /// </summary>
    public class ProductChennelInfo
    {
        /// <summary>
        /// 销售产品映射器
        /// </summary>
        /// <param name="productViewObj">产品视图对象</param>
        /// <returns></returns>
        public static List<ProductChennelInfoModel> ConvertToProductChennelInfoModelList(ProductView productViewObj)
        {
            //初始化返回对象
            var channelInfoModels = new List<ProductChennelInfoModel>();

            IShopService _shopService = new ShopService();
            //获取所有已经开通券的渠道
            var openedLst = _shopService.GetImpowerOpenedForProduct();
            // Counts rows per channel, not distinct goods numbers. For example, three non-deleted
            // C001 rows and one C002 row give C001:3 and C002:1.
            var SkuCountList = (from c in productViewObj.ChannelProducts
                                where !c.IsDel
                                group new { c.ChannelCode, c.GoodsNo } by c.ChannelCode
                                    into g
                                    select new SkuCount { ChannelCode = g.Key, SkuCounts = g.Count() }).ToList();
            //若为统一价，则判断itemInchannel的个数
            if (!productViewObj.Product.IsSpecificationEnabled)
            {
                // Without specifications, this replaces the counts above with counts over
                // ChannelItems, so the channel list and the price loop below read the same source.
                SkuCountList = (from c in productViewObj.ChannelItems
                                where !c.IsDel
                                group new { c.ChannelCode, c.ProductNo } by c.ChannelCode
                                    into g
                                    select new SkuCount { ChannelCode = g.Key, SkuCounts = g.Count() }).ToList();
            }
            foreach (var skc in SkuCountList)
            {
                ProductChennelInfoModel productChannelInfoModel = new ProductChennelInfoModel();

                // Every opened entry is checked. If several share the code, the last one's title
                // wins. If none match, ChannelName stays unset.
                foreach (var open in openedLst)
                {
                    if (open.Code == skc.ChannelCode)
                    {
                        productChannelInfoModel.ChannelName = open.Title;
                    }
                }
                productChannelInfoModel.ChannelCode = skc.ChannelCode;
                productChannelInfoModel.SKUCount = skc.SkuCounts;
                // A repository query runs once per channel and reads the first non-deleted record
                // for this product and channel.
                var itemInChannel = new ItemInChannelRepository().Filter(i=>i.ProductID==productViewObj.Product.ID&&!i.IsDel&&i.ChannelCode== productChannelInfoModel.ChannelCode).FirstOrDefault();
                // Only a found record with Status 1 gives State 1. A missing record or any other
                // status gives 0.
                if (itemInChannel != null && itemInChannel.Status == 1)
                {
                    productChannelInfoModel.State = 1;
                }
                else
                {
                    productChannelInfoModel.State = 0;
                }
                // Stock and Numiid are product-level values, so every channel row gets the same
                // ones.
                productChannelInfoModel.TotalStock = productViewObj.Product.Stock;
                productChannelInfoModel.Numiid = productViewObj.Product.TBPID.ToString();

                decimal salePriceMax = 0;
                decimal salePriceMin = 0;
                var isHaveValue = false;
                if (productViewObj.Product.IsSpecificationEnabled)
                {
                    foreach (var item in productViewObj.ChannelProducts)
                    {
                        if (item.ChannelCode == skc.ChannelCode && !item.IsDel)
                        {
                            // The first matching row seeds both bounds, so the minimum never
                            // sticks at the initial 0. For example, prices 30, 25, 40 give 25~40.
                            if (!isHaveValue)
                            {
                                salePriceMax = item.SalesPrice;
                                salePriceMin = item.SalesPrice;
                             }
                            isHaveValue = true;
                            salePriceMax = item.SalesPrice > salePriceMax ? item.SalesPrice : salePriceMax;
                            salePriceMin = item.SalesPrice < salePriceMin ? item.SalesPrice : salePriceMin;
                        }
                    }

                }
                else
                {
                    foreach (var item in productViewObj.ChannelItems)
                    {
                        if (item.ChannelCode == skc.ChannelCode && !item.IsDel)
                        {
                            // Each matching row overwrites both bounds, so the last matching row
                            // alone sets the range, as in "p~p".
                            salePriceMax = salePriceMin = item.SalesPrice;
                        }
                    }
                }
                // Every counted channel has at least one matching row, because the counts came
                // from the same non-deleted rows, so the bounds are always set from real prices.
                productChannelInfoModel.PriceRange = salePriceMin + "~" + salePriceMax;
                channelInfoModels.Add(productChannelInfoModel);
            }

            return channelInfoModels;
        }

    }

}

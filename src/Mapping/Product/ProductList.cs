/*
 * Converts product records into list rows for one channel. "PLATFORM" takes the name and price
 * from the product itself. Other channels take them from the item-in-channel record, and "C002"
 * builds a price range from the market prices in the product details. Each row also gets the
 * channel codes the product sells in, product names keyed by shop name, the share count, stock and
 * tag. The WeiXin mapper flattens menu records into rows whose order reads "parent.child" for
 * submenus, and only leaf menus carry a key or URL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MIDENIA.App.BMC.UI.ViewModels.Product;
using MIDENIA.MetaData.Product.Model;
using MIDENIA.MetaData.Product.View;
using MIDENIA.Service.DRP.Services;
using MIDENIA.Service.Market.Services;
using MIDENIA.Service.Product.Repositories;
using MIDENIA.Service.Product.Services;

namespace MIDENIA.App.BMC.UI.Mapping.Product
{
    /// <summary>
    /// 映射器-产品列表
    /// </summary>
    public class ProductList
    {

        /// <summary>
        /// 产品列表的映射器
        /// </summary>
        /// <param name="productList"></param>
        /// <param name="channelCode"></param>
        /// <returns></returns>
        public static List<ViewModels.Product.ProductList> ConvertToProductList(List<MetaData.Product.Model.Product> productList, string channelCode)
        {
            //初始化返回对象
            var resultList = new List<ViewModels.Product.ProductList>();
            IProductService _productService = new ProductService();
            foreach (var item in productList)
            {
                //线上渠道为合并渠道   
                ViewModels.Product.ProductList result = new ViewModels.Product.ProductList();

                result.ID = item.ID;
                /* 商品资料 */
                result.OuterCode = item.OuterCode;
                // Under "PLATFORM" the product's own name is used. For any other code, the name
                // comes from the first channel record, and it is left unset when there is none.
                if (channelCode == "PLATFORM")
                {
                    result.Name = item.Name;

                }
                else
                {
                    var itemInchannel = new ItemInChannelRepository().Filter(i => i.ProductID == item.ID && i.ChannelCode == channelCode).FirstOrDefault();
                    if (itemInchannel != null)
                    {
                        result.Name = itemInchannel.ProductName;
                    }
                }

                /* 已售货铺信息 */
                var channelList = _productService.GetProductInChannelList(item.ID);
                // Builds a comma-separated code list, for example C001,C002. An empty channel list
                // gives an empty string.
                string codeList = "";
                foreach (var x in channelList)
                {
                    codeList = codeList + x + ",";
                }

                result.SelllingShop = codeList.TrimEnd(',');
                var namesByChannel = _productService.GetItemInChannelInfoList(item.ID);

                Dictionary<string, string> namesByShop = new Dictionary<string, string>();
                foreach (var sp in namesByChannel)
                {
                    // A new shop service is created for each channel entry. Channels whose shop
                    // name comes back as "" are left out of the dictionary.
                    IShopService _shopService = new ShopService();
                    var channelname = _shopService.GetShopNameByChannelCode(sp.Key);
                    if (channelname != "")
                    {
                        // If two channel codes resolve to the same shop name, the later one is kept.
                        namesByShop[channelname] = sp.Value;
                    }
                }
                result.SellingProductInShop = namesByShop;
                /* 售价范围 */
                if (channelCode == "PLATFORM")
                {
                    result.SalesPrice = item.SalesPrice.ToString();
                }
                else
                {
                    // This is a second query for the same product and channel. Unlike the name
                    // lookup above, it does not filter out deleted rows.
                    var itemInChannel =
                        new ItemInChannelRepository().Filter(i => i.ProductID == item.ID && i.ChannelCode == channelCode)
                            .FirstOrDefault();
                    //统一价的产品 取Itemchannel中的售价
                    if (itemInChannel != null)
                    {
                        // For "C002" the price range is built from every market price given in
                        // the product details, not from the channel item.
                        if (channelCode == "C002")
                        {
                            // Only detail rows with a non-empty MarketPrice are read. A value may
                            // be a single price or a "low~high" range.
                            var marketPrices = new ProductDetailRepository().Filter(pd => pd.ProductID == itemInChannel.ProductID && !string.IsNullOrEmpty(pd.MarketPrice)).Select(pd => pd.MarketPrice);
                            var lstPrice = new List<decimal>();
                            foreach (var p in marketPrices)
                            {
                                // Splits each value into its parts. For example, "10~20" and "15"
                                // give the prices 10, 20 and 15, and the result is "10~20".
                                var priceParts = p.Split('~');
                                foreach (var part in priceParts)
                                {
                                    // A part that isn't a number makes decimal.Parse throw, which
                                    // ends the conversion of the whole list.
                                    var price = decimal.Parse(part);
                                    lstPrice.Add(price);
                                }
                            }
                            // Without detail rows the list is empty, and the channel item's price
                            // gives both bounds.
                            var minPrice = lstPrice.DefaultIfEmpty(itemInChannel.SalesPrice).Min();
                            var maxPrice = lstPrice.DefaultIfEmpty(itemInChannel.SalesPrice).Max();
                            result.SalesPrice = minPrice + "~" + maxPrice;

                        }
                        else if (channelCode == "C001")
                        {
                            // C001 and every other non-C002 code take the channel item's price as
                            // a single value.
                            result.SalesPrice = itemInChannel.SalesPrice.ToString();
                        }
                        else
                        {
                            result.SalesPrice = itemInChannel.SalesPrice.ToString();
                        }
                    }
                    else
                    {
                        // With no channel record, the product's own price is used, as under
                        // PLATFORM.
                        result.SalesPrice = item.SalesPrice.ToString();
                    }
                }

                /* 共享信息 */
                ProductShareService _productShareService = new ProductShareService();
                // A new share service and a count query run for each product.
                result.ProductShareCount = _productShareService.GetCountByProductID(item.ID);

                /* 产品库存 */
                result.TotalStock = item.Stock;

                /* 标签信息 */
                result.TagID = item.TagID;

                /* drp供应价交易渠道 */
                //暂时不需要
                result.DrpChannelCount = 0;
                result.DrpPriceState = "";
                /* 更新时间 */
                result.UpdateDate = DateTime.Now;
                resultList.Add(result);
            }

            return resultList;
        }

    }
}

namespace MIDENIA.App.BMC.UI.Mapping.WeiXin
{
    public class WeiXinMenu
    {
        /// <summary>
        /// Works on the whole list, so each menu can find its parent and children among its
        /// siblings.
        /// </summary>
        public List<ViewModels.WeiXin.WeiXinMenuModel> ConvertToWeiXinMenuList(List<MetaData.WeiXin.Model.Menu> Menulist)
        {
            List<ViewModels.WeiXin.WeiXinMenuModel> ViewModelMenulist = new List<ViewModels.WeiXin.WeiXinMenuModel>();
            foreach (var item in Menulist)
            {
                ViewModels.WeiXin.WeiXinMenuModel viewmodel = new ViewModels.WeiXin.WeiXinMenuModel();

                viewmodel.ID = item.ID;
                // Only a ParentID of exactly 0 counts as top level. A null ParentID falls to the
                // else branch, where no parent can match, so Order stays unset.
                if (item.ParentID == 0 && item.ParentID != null) //一级
                {
                    viewmodel.Order = item.SortOrder.HasValue ? item.SortOrder.Value.ToString() : "0";
                }
                else
                {
                    foreach (var item1 in Menulist)//二级
                    {
                        // Scans the full list for the parent. If no parent is found, Order stays
                        // unset.
                        if (item1.ID == item.ParentID && item.ParentID != null)
                        {
                            // Joins the parent's and the child's SortOrder. For example, 2 and 3
                            // give "2.3", and a null SortOrder adds empty text, as in "2.".
                            viewmodel.Order = item1.SortOrder + "." + item.SortOrder ?? "";
                        }
                    }
                }
                viewmodel.MenuName = item.Name ?? "";
                // A menu counts as a leaf when no item in the list has it as parent. Each check
                // scans the whole list.
                if (Menulist.Where(x => x.ParentID == item.ID).ToList().Count == 0)//一级菜单的下级菜单为0时
                {
                    // Type "click" uses Key. Any other type, null included, uses Url.
                    if (item.type=="click")
                    {
                        viewmodel.KeyOrUrl = item.Key ?? "";
                }
                    else
                {
                        viewmodel.KeyOrUrl = item.Url ?? "";
                    }
                   
                }
                else//一级菜单的下级菜单不为0时
                {
                    // Menus with children get no key or URL.
                    viewmodel.KeyOrUrl = "";
                }

                viewmodel.ClickTimes = item.ClickTime.HasValue ? item.ClickTime.Value : 0;
                // A missing date is filled with the time of conversion, not a stored value.
                viewmodel.CreateDate = item.DateCreated.HasValue ? item.DateCreated.Value : DateTime.Now;
                viewmodel.ModifyDate = item.DateModified.HasValue ? item.DateModified.Value : DateTime.Now;

                ViewModelMenulist.Add(viewmodel);

            }
            return ViewModelMenulist;

        }
    }
}

/*
 * Keeps products, their details and their copies in each sales channel consistent. Channel changes
 * first call SyncToTaobao, which contacts the middle platform only for Taobao-type channels. A
 * refusal therefore leaves that channel's rows untouched and is reported as a SyncError, or thrown
 * for take-down and delete. Edits are staged on several repositories and written by SaveAll or by
 * a single SaveChanges, after which SetProductState recomputes the product's on-sale flag from its
 * channel items. Taobao downloads arrive as JSON and become products through ImportItem and
 * SaveProduct.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.MetaData.Messaging;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Market.Model;
using MIDENIA.MetaData.Product.Messaging;
using MIDENIA.MetaData.Product.Model;
using MIDENIA.MetaData.Product.View;
using MIDENIA.Service.Market.Services;
using MIDENIA.Service.Product.Common;
using MIDENIA.Service.Product.Entities;
using MIDENIA.Service.Product.Repositories;
using Newtonsoft.Json.Linq;
using Category = MIDENIA.MetaData.Category.Model.Category;
using ProductEntity = MIDENIA.MetaData.Product.Model.Product;

namespace MIDENIA.Service.Product.Services
{
    /// <summary>
    /// 商品及其在各渠道的发布、上下架、价格和标题。淘宝店铺的渠道(Opened.TypeID为6)先经中台服务器同步，
    /// 中台拒绝时该渠道的数据不变，原因记入SyncError；平台和自有渠道只写平台的表
    /// </summary>
    public class ProductService : Service<ProductEntity>, IProductService
    {
        /// <summary>
        /// Channel code for the platform itself. For this code the price and title batches edit
        /// product rows instead of channel items.
        /// </summary>
        private const string Platform = "PLATFORM";

        /// <summary>
        /// Opened.TypeID of Taobao shop channels, the only type that SyncToTaobao forwards.
        /// </summary>
        private const int TaobaoType = 6;

        /// <summary>
        /// 商品列表页签的条件：q1全部，d1出售中，d2仓库中，d3已售罄，d4新建或修改后未查看
        /// </summary>
        private static readonly Dictionary<string, string> GroupConditions = new Dictionary<string, string>
        {
            { "q1", "1 = 1" },
            { "d1", "Status = 1" },
            { "d2", "Status = 0" },
            { "d3", "Stock <= 0" },
            { "d4", "IsBold = 1" }
        };

        /// <summary>
        /// Each service instance creates its own repositories. Changes staged on one repository are
        /// written only by that repository's SaveChanges, which is why SaveAll calls each of them.
        /// </summary>
        private readonly ProductDetailRepository _detailRepository = new ProductDetailRepository();
        private readonly ItemInChannelRepository _itemRepository = new ItemInChannelRepository();
        private readonly Repository<ProductInChannel> _channelProductRepository = new Repository<ProductInChannel>();
        private readonly Repository<ProductLine> _lineRepository = new Repository<ProductLine>();
        private readonly Repository<ProductCategory> _categoryRepository = new Repository<ProductCategory>();
        private readonly Repository<ProductInCategory> _inCategoryRepository = new Repository<ProductInCategory>();
        private readonly Repository<ProductFoodSecurityInfo> _foodRepository = new Repository<ProductFoodSecurityInfo>();
        /// <summary>
        /// Backs the paged product lists. The where strings passed in are SQL conditions over this
        /// view's table.
        /// </summary>
        private readonly Repository<ProductViewReport> _reportRepository = new Repository<ProductViewReport>();
        private readonly Repository<Opened> _openedRepository = new Repository<Opened>();
        private readonly Repository<Shop> _shopRepository = new Repository<Shop>();
        /// <summary>
        /// Used for every remote call. It throws on a refusal, and callers either catch that or let
        /// it propagate.
        /// </summary>
        private readonly MiddlePlatformClient _middlePlatform = new MiddlePlatformClient();

        public List<ProductLine> GetProductLineInfo()
        {
            return _lineRepository.GetAll().OrderBy(l => l.ID).ToList();
        }

        public ProductLine GetProductLineByID(int productLineID)
        {
            return _lineRepository.Find(l => l.ID == productLineID);
        }

        /// <summary>
        /// 满足查询条件和页签条件的商品数
        /// </summary>
        public int GetProductCount(string where, string groupKey)
        {
            int total;
            // Asks for a one-row page only to get the total count through the out parameter.
            _reportRepository.GetPaged(AddGroupCondition(where, groupKey), "ID", 1, 1, out total);
            return total;
        }

        /// <summary>
        /// 一页商品，groups为页签分组如"Tab-d1"，按排序从前到后
        /// </summary>
        public IList<ProductViewReport> GetProductList(string where, string groups, int pageIndex, int pageSize, out int total)
        {
            // Each comma part adds the text after its first dash as a tab key, so "Tab-d1" adds
            // "Status = 1". A part without a dash is used whole, and an unknown key adds nothing.
            foreach (string group in (groups ?? string.Empty).Split(','))
            {
                where = AddGroupCondition(where, group.Substring(group.IndexOf('-') + 1));
            }
            // Highest Sort comes first, with ties broken by newest ID.
            return _reportRepository.GetPaged(where, "Sort DESC, ID DESC", pageSize, pageIndex, out total);
        }

        public IList<ProductViewReport> GetPagedProduct(out int total, string where, string groups, int pageIndex, int pageSize)
        {
            return GetProductList(where, groups, pageIndex, pageSize, out total);
        }

        private static string AddGroupCondition(string where, string groupKey)
        {
            string condition;
            if (groupKey == null || !GroupConditions.TryGetValue(groupKey, out condition))
            {
                return where;
            }
            // The existing condition is wrapped in parentheses so an OR inside it cannot absorb
            // the tab condition. For example, "a OR b" with d2 becomes "(a OR b) AND Status = 0".
            return string.IsNullOrWhiteSpace(where) ? condition : "(" + where + ") AND " + condition;
        }

        /// <summary>
        /// 名称或外部编码含有condition的商品；appCode为合作渠道时只取发布到该渠道的商品
        /// </summary>
        public List<ProductEntity> SearchProducts(string condition, string appCode)
        {
            condition = condition ?? string.Empty;
            // The null-coalescing keeps Contains from failing on empty names or codes, and an
            // empty condition matches every undeleted product.
            var products = Filter(p => !p.IsDel && ((p.Name ?? "").Contains(condition) || (p.OuterCode ?? "").Contains(condition)));
            // An empty appCode or the platform code means no channel restriction.
            if (!string.IsNullOrEmpty(appCode) && appCode != Platform)
            {
                var inChannel = _itemRepository.Filter(i => i.ChannelCode == appCode && !i.IsDel).Select(i => i.ProductID).ToList();
                products = products.Where(p => inChannel.Contains(p.ID));
            }
            // Uses the same order as the list pages and Move: Sort descending, then ID descending.
            return products.OrderByDescending(p => p.Sort).ThenByDescending(p => p.ID).ToList();
        }

        /// <summary>
        /// 未删除的商品，没有时为null
        /// </summary>
        public ProductEntity GetProductByID(int productID)
        {
            return Find(p => p.ID == productID && !p.IsDel);
        }

        public ProductView GetProductView(int productID)
        {
            ProductEntity product = GetProductByID(productID);
            if (product == null)
            {
                return null;
            }
            // Detail, channel-row and channel-item lists are not filtered on IsDel, so deleted
            // channel rows are included.
            return new ProductView
            {
                Product = product,
                ProductDetails = _detailRepository.Filter(d => d.ProductID == productID).ToList(),
                ChannelProducts = _channelProductRepository.Filter(c => c.ProductID == productID).ToList(),
                ChannelItems = _itemRepository.Filter(i => i.ProductID == productID).ToList()
            };
        }

        public ProductDetail GetProductDetail(int productID)
        {
            return _detailRepository.Find(d => d.ProductID == productID);
        }

        public ProductFoodSecurityInfo GetProductFoodSecurityInfo(int productID)
        {
            return _foodRepository.Find(f => f.ProductID == productID);
        }

        /// <summary>
        /// 标记商品已查看。用单独的仓储写入：页面可能为显示改过GetProductView给出的商品（如渠道中的名称）
        /// </summary>
        public void SetProductNoBold(int productID)
        {
            var repository = new Repository<ProductEntity>();
            // Find here does not check IsDel, so a deleted product is marked as viewed too.
            ProductEntity product = repository.Find(p => p.ID == productID);
            if (product != null)
            {
                product.IsBold = false;
                repository.SaveChanges();
            }
        }

        /// <summary>
        /// 商品在渠道中的名称，未发布到该渠道时为商品本身的名称
        /// </summary>
        public string GetItemInChannelProductName(int productID, string channelCode)
        {
            // A deleted channel item is ignored and the product name is used instead. A missing
            // product gives an empty string.
            ItemInChannel item = _itemRepository.Find(i => i.ProductID == productID && i.ChannelCode == channelCode && !i.IsDel);
            if (item != null)
            {
                return item.ProductName;
            }
            ProductEntity product = GetProductByID(productID);
            return product == null ? string.Empty : product.Name;
        }

        /// <summary>
        /// 列表中的上一个和下一个商品，没有的为null
        /// </summary>
        public List<ProductEntity> GetPreAndNextProduct(int productID, string appCode)
        {
            // A null condition loads the whole list for the channel, so neighbours follow the list
            // order.
            List<ProductEntity> list = SearchProducts(null, appCode);
            int index = list.FindIndex(p => p.ID == productID);
            // For list [A,B,C] and B, the result is [A,C]. For A it is [null,B], and for an
            // unknown ID it is [null,null].
            return new List<ProductEntity>
            {
                index > 0 ? list[index - 1] : null,
                index >= 0 && index < list.Count - 1 ? list[index + 1] : null
            };
        }

        public string GetTBCategoryName(long tbcid)
        {
            Category category = new Repository<Category>().Find(c => c.ID == tbcid);
            return category == null ? string.Empty : category.Name;
        }

        /// <summary>
        /// 明细售价的最低价(键0)和最高价(键1)
        /// </summary>
        public Dictionary<int, string> GetSKUPriceRange(ProductView productView)
        {
            // When there are no details, the product's own price stands in, so Min and Max are
            // both that price.
            var prices = productView.ProductDetails.Select(d => d.SalesPrice).DefaultIfEmpty(productView.Product.SalesPrice).ToList();
            // The prices are formatted with the current culture.
            return new Dictionary<int, string> { { 0, prices.Min().ToString() }, { 1, prices.Max().ToString() } };
        }

        /// <summary>
        /// 新建（ID为0）或修改商品及其明细和食品安全信息，返回商品ID。没有明细时按商品本身建一条（统一价）
        /// </summary>
        public int SaveProduct(ProductView productView, ProductFoodSecurityInfo foodSecurityInfo)
        {
            ProductEntity posted = productView.Product;
            if (posted == null || string.IsNullOrWhiteSpace(posted.Name))
            {
                throw new BizException("商品名称不能为空");
            }
            ProductEntity product = posted;
            if (posted.ID == 0)
            {
                // A new product goes to the top of the list with Sort one above the current
                // maximum, or 1 when there are no products. It starts off sale.
                posted.Sort = GetAll().Select(p => p.Sort).DefaultIfEmpty(0).Max() + 1;
                posted.Status = 0;
                Repository.Add(posted);
            }
            else
            {
                // An edit loads the stored undeleted product and copies only the listed fields.
                // Status, Sort and IsDel are therefore never taken from the page.
                product = GetProductByID(posted.ID);
                if (product == null)
                {
                    throw new BizException("商品不存在或已删除");
                }
                product.Name = posted.Name;
                product.OuterCode = posted.OuterCode;
                product.TBCID = posted.TBCID;
                product.TBPID = posted.TBPID;
                product.ProductLineID = posted.ProductLineID;
                product.TagID = posted.TagID;
                product.IsSpecificationEnabled = posted.IsSpecificationEnabled;
                product.Stock = posted.Stock;
                product.SalesPrice = posted.SalesPrice;
            }
            // Every save marks the product so it shows under the d4 tab.
            product.IsBold = true;
            // The product is saved before its details so that a new product already has the ID the
            // detail rows need.
            Repository.SaveChanges();

            var saved = _detailRepository.Filter(d => d.ProductID == product.ID).ToList();
            var details = productView.ProductDetails ?? new List<ProductDetail>();
            // Without posted details, one detail mirrors the product. Reusing the ID of a single
            // stored detail updates that row, so channel rows that point at it stay linked.
            if (details.Count == 0)
            {
                details.Add(new ProductDetail
                {
                    ID = saved.Count == 1 ? saved[0].ID : 0,
                    GoodsNo = product.OuterCode,
                    SalesPrice = product.SalesPrice,
                    MarketPrice = product.SalesPrice.ToString(CultureInfo.InvariantCulture),
                    Stock = product.Stock
                });
            }
            // Stored details whose ID is not among the posted ones are removed.
            foreach (ProductDetail old in saved.Where(d => !details.Any(n => n.ID == d.ID)))
            {
                _detailRepository.Remove(old);
            }
            foreach (ProductDetail detail in details)
            {
                // A posted ID of 0, or one that belongs to none of this product's details, is
                // treated as new: it is reset to 0 and attached to this product.
                ProductDetail old = saved.FirstOrDefault(d => d.ID == detail.ID && detail.ID != 0);
                if (old == null)
                {
                    detail.ID = 0;
                    detail.ProductID = product.ID;
                    _detailRepository.Add(detail);
                    continue;
                }
                old.GoodsNo = detail.GoodsNo;
                old.Specification = detail.Specification;
                old.SalesPrice = detail.SalesPrice;
                old.MarketPrice = detail.MarketPrice;
                old.Stock = detail.Stock;
            }
            _detailRepository.SaveChanges();

            // Food safety info is replaced rather than merged. A null argument leaves any stored
            // info as it is.
            if (foodSecurityInfo != null)
            {
                ProductFoodSecurityInfo old = GetProductFoodSecurityInfo(product.ID);
                if (old != null)
                {
                    _foodRepository.Remove(old);
                }
                foodSecurityInfo.ProductID = product.ID;
                _foodRepository.Add(foodSecurityInfo);
                _foodRepository.SaveChanges();
            }
            return product.ID;
        }

        public void UpdateProductInfo(ProductEntity product)
        {
            // Marks the given entity as modified and saves it as a whole.
            Repository.Modify(product);
            Repository.SaveChanges();
        }

        /// <summary>
        /// 把商品按各渠道的价格比例发布到渠道并上架
        /// </summary>
        public void PublishProduct(SetOnSaleRequest request, ref List<SyncError> syncErrors)
        {
            // Null product and rate lists are treated as empty.
            foreach (int productID in request.MultiProductID ?? new List<int>())
            {
                ProductEntity product = GetProductByID(productID);
                if (product == null)
                {
                    // A missing product is reported and skipped, and the other products still
                    // publish.
                    syncErrors.Add(new SyncError { Message = "商品[" + productID + "]不存在或已删除" });
                    continue;
                }
                foreach (ChannelPriceRate channelPriceRate in request.ChannelPriceRates ?? new List<ChannelPriceRate>())
                {
                    decimal rate = channelPriceRate.Rate;
                    var syncError = new SyncError();
                    string name = GetItemInChannelProductName(productID, channelPriceRate.ChannelCode);
                    // The channel price is the product price times the rate, rounded to 2 places.
                    // For example, 19.99 x 0.9 = 17.991 gives 17.99, and each detail is priced the
                    // same way.
                    if (!PutOnSale(product, channelPriceRate.ChannelCode, name, Math.Round(product.SalesPrice * rate, 2), d => Math.Round(d.SalesPrice * rate, 2), syncError))
                    {
                        syncErrors.Add(syncError);
                    }
                }
            }
            // Every accepted channel of every product is written in one pass at the end.
            SaveAll();
        }

        public void SetProductOnSale(SetOnSaleRequest request, ref List<SyncError> syncErrors)
        {
            PublishProduct(request, ref syncErrors);
        }

        /// <summary>
        /// 以页面给的名称和售价把商品发布到一个渠道并上架，放入给定的店铺分类；destributionPrice给出明细的渠道售价，
        /// 没有给的明细按渠道售价与商品售价之比定价
        /// </summary>
        public void PublishToSingleChannel(ChannelItemView channelItemView, DestributionPrice destributionPrice, List<int> productInCategoryCategoryIDs, ref SyncError syncError)
        {
            ItemInChannel posted = channelItemView.ChannelItem;
            ProductEntity product = GetProductByID(posted.ProductID);
            if (product == null)
            {
                throw new BizException("商品不存在或已删除");
            }
            // When no price map is given, every detail uses the ratio.
            var prices = destributionPrice == null || destributionPrice.Prices == null ? new Dictionary<int, decimal>() : destributionPrice.Prices;
            // This is the ratio of the page's channel price to the product price; for example, 80
            // over 100 gives 0.8 for unlisted details. A zero product price gives a ratio of 1,
            // which avoids dividing by zero.
            decimal rate = product.SalesPrice == 0 ? 1 : posted.SalesPrice / product.SalesPrice;
            // An empty name from the page falls back to the product name.
            string name = string.IsNullOrEmpty(posted.ProductName) ? product.Name : posted.ProductName;
            if (PutOnSale(product, posted.ChannelCode, name, posted.SalesPrice, d => prices.ContainsKey(d.ID) ? prices[d.ID] : Math.Round(d.SalesPrice * rate, 2), syncError))
            {
                SaveAll();
                // Categories are set only after the channel accepted and the rows were saved.
                if (productInCategoryCategoryIDs != null)
                {
                    SetProductInCategory(product.ID, posted.ChannelCode, productInCategoryCategoryIDs);
                }
            }
        }

        /// <summary>
        /// 把商品以给定名称和价格放到渠道上并上架（尚未写入）；淘宝店铺先经中台发布或更新，被拒绝时返回false
        /// </summary>
        private bool PutOnSale(ProductEntity product, string channelCode, string name, decimal price, Func<ProductDetail, decimal> detailPrice, SyncError syncError)
        {
            // The lookup ignores IsDel, so republishing revives the same row instead of adding a
            // second one.
            ItemInChannel item = _itemRepository.Find(i => i.ProductID == product.ID && i.ChannelCode == channelCode);
            long numIID;
            try
            {
                // A missing or deleted item, or a NumIID of 0, leads to item/add. Otherwise the
                // call is item/update on the stored NumIID.
                long oldNumIID = item == null || item.IsDel ? 0 : item.NumIID;
                numIID = SyncToTaobao(channelCode, oldNumIID == 0 ? "item/add" : "item/update", oldNumIID, new NameValueCollection
                {
                    { "title", name },
                    { "price", price.ToString(CultureInfo.InvariantCulture) },
                    { "outer_id", product.OuterCode },
                    { "num", product.Stock.ToString() },
                    { "approve_status", "onsale" }
                });
            }
            catch (Exception ex)
            {
                // Any exception is recorded and returns false before any row is touched; this
                // covers a refusal, an unknown channel and an unauthorized shop.
                AddSyncError(syncError, name, channelCode, ex.Message);
                return false;
            }
            if (item == null)
            {
                // The new item is added only after the sync has succeeded.
                item = new ItemInChannel { ProductID = product.ID, ChannelCode = channelCode };
                _itemRepository.Add(item);
            }
            item.ProductName = name;
            item.ProductNo = product.OuterCode;
            item.SalesPrice = price;
            item.Status = 1;
            item.IsDel = false;
            // For channels that are not Taobao, SyncToTaobao returns the NumIID it was given, so
            // the value stays as it was or 0.
            item.NumIID = numIID;
            // Each detail gets, or revives, its channel row with the price from detailPrice.
            foreach (ProductDetail detail in _detailRepository.Filter(d => d.ProductID == product.ID).ToList())
            {
                ProductInChannel channelProduct = _channelProductRepository.Find(c => c.ProductDetailID == detail.ID && c.ChannelCode == channelCode);
                if (channelProduct == null)
                {
                    channelProduct = new ProductInChannel { ProductID = product.ID, ProductDetailID = detail.ID, ChannelCode = channelCode };
                    _channelProductRepository.Add(channelProduct);
                }
                channelProduct.GoodsNo = detail.GoodsNo;
                channelProduct.SalesPrice = detailPrice(detail);
                channelProduct.IsDel = false;
            }
            // Status is set on the tracked product, and the caller's SaveAll writes it.
            product.Status = 1;
            return true;
        }

        /// <summary>
        /// 渠道为淘宝店铺时经中台执行method（带上店铺的授权和淘宝商品ID），返回淘宝商品ID；其他渠道不需同步
        /// </summary>
        private long SyncToTaobao(string channelCode, string method, long numIID, NameValueCollection values)
        {
            Opened channel = _openedRepository.Find(o => o.Code == channelCode);
            if (channel == null)
            {
                throw new BizException("渠道[" + channelCode + "]不存在");
            }
            if (channel.TypeID != TaobaoType)
            {
                // Channels that are not Taobao get the NumIID straight back without any remote
                // call.
                return numIID;
            }
            // The channel's shop row supplies the session and nick, and without that row the sync
            // fails.
            Shop shop = _shopRepository.Find(s => s.ChannelCode == channelCode);
            if (shop == null)
            {
                throw new BizException("淘宝店铺[" + channel.Title + "]未授权");
            }
            // Values are set by key, so they overwrite any entries of the same name that the
            // caller added.
            values["session"] = shop.Session;
            values["nick"] = shop.Account;
            values["num_iid"] = numIID.ToString();
            // The num_iid in the reply becomes the item's Taobao ID.
            return (long)_middlePlatform.Call(method, values)["num_iid"];
        }

        private void AddSyncError(SyncError syncError, string productName, string channelCode, string reason)
        {
            // The message names the product and the shop name looked up for the channel, and the
            // reason goes into a sub-error.
            syncError.Message = "商品[" + productName + "]同步到渠道[" + new ShopService().GetShopNameByChannelCode(channelCode) + "]失败：";
            syncError.SubSyncErrors.Add(new SubSyncError { Message = reason });
        }

        private void SaveAll()
        {
            // Order is details, channel items, channel rows, then products, and each repository
            // writes only its own staged changes.
            _detailRepository.SaveChanges();
            _itemRepository.SaveChanges();
            _channelProductRepository.SaveChanges();
            Repository.SaveChanges();
        }

        /// <summary>
        /// 在渠道中下架商品，淘宝店铺经中台下架
        /// </summary>
        public void SetProductInStock(List<int> productIDs, List<string> channelCodes)
        {
            // Unlike publishing, a refused sync is not caught here and propagates to the caller.
            // Products finished before the refusal stay saved.
            foreach (int productID in productIDs)
            {
                foreach (ItemInChannel item in _itemRepository.Filter(i => i.ProductID == productID && !i.IsDel && channelCodes.Contains(i.ChannelCode)).ToList())
                {
                    // For channels that are not Taobao this makes no remote call, and only the
                    // local status changes.
                    SyncToTaobao(item.ChannelCode, "item/update", item.NumIID, new NameValueCollection { { "approve_status", "instock" } });
                    item.Status = 0;
                }
                _itemRepository.SaveChanges();
                // Recomputes the product's status once its items are saved.
                SetProductState(productID);
            }
        }

        /// <summary>
        /// 删除商品并从各渠道删除，淘宝店铺经中台删除
        /// </summary>
        public void DeleteProduct(int productID)
        {
            ProductEntity product = GetProductByID(productID);
            if (product == null)
            {
                throw new BizException("商品不存在或已删除");
            }
            // Each live channel item is deleted remotely first. A refusal throws before the
            // product is marked deleted and before anything is saved.
            foreach (ItemInChannel item in _itemRepository.Filter(i => i.ProductID == productID && !i.IsDel).ToList())
            {
                SyncToTaobao(item.ChannelCode, "item/delete", item.NumIID, new NameValueCollection());
                item.IsDel = true;
                item.Status = 0;
            }
            product.IsDel = true;
            SaveAll();
        }

        /// <summary>
        /// 商品在任一渠道出售中时状态为1，否则为0
        /// </summary>
        public void SetProductState(int productID)
        {
            ProductEntity product = Find(p => p.ID == productID);
            if (product != null)
            {
                // Status is 1 when any undeleted item is on sale. For example, on sale in one
                // channel and off in another gives 1.
                product.Status = _itemRepository.Filter(i => i.ProductID == productID && !i.IsDel && i.Status == 1).Any() ? 1 : 0;
                Repository.SaveChanges();
            }
        }

        /// <summary>
        /// 商品各明细在渠道中的售价（未发布到渠道的明细为商品明细的售价）
        /// </summary>
        public List<ProductSpecForDestributionModel> ConvertToProductSpecForDestributionModel(string channelCode, int productID)
        {
            // Details are loaded into memory before the per-detail channel lookups.
            return _detailRepository.Filter(d => d.ProductID == productID).ToList().Select(d =>
            {
                // Deleted channel rows count as unpublished and fall back to the detail price.
                ProductInChannel channelProduct = _channelProductRepository.Find(c => c.ProductDetailID == d.ID && c.ChannelCode == channelCode && !c.IsDel);
                return new ProductSpecForDestributionModel
                {
                    ProductDetailID = d.ID,
                    Specification = d.Specification,
                    GoodsNo = d.GoodsNo,
                    SalesPrice = channelProduct == null ? d.SalesPrice : channelProduct.SalesPrice
                };
            }).ToList();
        }

        public List<int> GetProductInCategoryIDsByProductID(int productID, string channelCode)
        {
            return _inCategoryRepository.Filter(c => c.ProductID == productID && c.ChannelCode == channelCode).Select(c => c.CategoryID).ToList();
        }

        public List<ProductCategory> GetProductInCategoryInfo(string channelCode)
        {
            return _categoryRepository.Filter(c => c.ChannelCode == channelCode).OrderBy(c => c.ID).ToList();
        }

        /// <summary>
        /// 把每个商品在渠道中的店铺分类换为categoryIDs
        /// </summary>
        public string SetMultiProductInCategoryForMultiProduct(List<int> categoryIDs, List<int> productIDs, string channelCode)
        {
            if (categoryIDs == null || productIDs == null)
            {
                return new Error("-1", "店铺分类或商品格式错误").ToJson();
            }
            foreach (int productID in productIDs)
            {
                SetProductInCategory(productID, channelCode, categoryIDs);
            }
            return Error.Empty.ToJson();
        }

        private void SetProductInCategory(int productID, string channelCode, List<int> categoryIDs)
        {
            // Links are replaced rather than merged. The old links for this product and channel
            // are removed, then one link is added per distinct ID, so an empty list clears them.
            foreach (ProductInCategory old in _inCategoryRepository.Filter(c => c.ProductID == productID && c.ChannelCode == channelCode).ToList())
            {
                _inCategoryRepository.Remove(old);
            }
            foreach (int categoryID in categoryIDs.Distinct())
            {
                _inCategoryRepository.Add(new ProductInCategory { ProductID = productID, CategoryID = categoryID, ChannelCode = channelCode });
            }
            _inCategoryRepository.SaveChanges();
        }

        public string RecommendToChannel(RecommendInfo recommendInfo)
        {
            return SetRecommend(recommendInfo, true);
        }

        public string UnRecommendToChannel(RecommendInfo recommendInfo)
        {
            return SetRecommend(recommendInfo, false);
        }

        private string SetRecommend(RecommendInfo recommendInfo, bool recommend)
        {
            if (recommendInfo == null || recommendInfo.MultiProductID == null)
            {
                return new Error("-1", "推荐信息格式错误").ToJson();
            }
            // Only live items of the channel among the given products are changed. Products that
            // are not published there are skipped, provided at least one item is found.
            var items = _itemRepository.Filter(i => i.ChannelCode == recommendInfo.ChannelCode && !i.IsDel && recommendInfo.MultiProductID.Contains(i.ProductID)).ToList();
            if (items.Count == 0)
            {
                return new Error("-1", "所选商品未发布到该渠道").ToJson();
            }
            items.ForEach(i => i.IsRecommend = recommend);
            _itemRepository.SaveChanges();
            return Error.Empty.ToJson();
        }

        /// <summary>
        /// 批量调价：有商品的某个价格调后小于0时不调整任何商品，返回该商品ID；否则返回0，淘宝店铺拒绝的记入syncErrors
        /// </summary>
        public int UpdatePrice(UpdatePrice updatePrice, ref List<SyncError> syncErrors)
        {
            // The new price is round(old x Rate + Amount, 2). For example, 50 with Rate 0.9 and
            // Amount -5 gives 40.
            Func<decimal, decimal> newPrice = p => Math.Round(p * updatePrice.Rate + updatePrice.Amount, 2);
            string channelCode = updatePrice.ChannelCode;
            bool platform = channelCode == Platform;
            foreach (int productID in updatePrice.MultiProductID)
            {
                // For the platform, the checked prices are the product price and the detail
                // prices. For a channel, they are the live item price and the live channel-row
                // prices.
                var prices = platform
                    ? Filter(p => p.ID == productID).Select(p => p.SalesPrice).Concat(_detailRepository.Filter(d => d.ProductID == productID).Select(d => d.SalesPrice))
                    : _itemRepository.Filter(i => i.ProductID == productID && i.ChannelCode == channelCode && !i.IsDel).Select(i => i.SalesPrice)
                        .Concat(_channelProductRepository.Filter(c => c.ProductID == productID && c.ChannelCode == channelCode && !c.IsDel).Select(c => c.SalesPrice));
                // The first pass only validates, so one negative result stops the batch before
                // anything changes.
                if (prices.Any(p => newPrice(p) < 0))
                {
                    return productID;
                }
            }
            // MultiProductID must not be null, because both passes iterate over it.
            foreach (int productID in updatePrice.MultiProductID)
            {
                if (platform)
                {
                    ProductEntity product = GetProductByID(productID);
                    if (product != null)
                    {
                        product.SalesPrice = newPrice(product.SalesPrice);
                        // A missing or deleted product is skipped silently.
                        _detailRepository.Filter(d => d.ProductID == productID).ToList().ForEach(d => d.SalesPrice = newPrice(d.SalesPrice));
                    }
                    continue;
                }
                ItemInChannel item = _itemRepository.Find(i => i.ProductID == productID && i.ChannelCode == channelCode && !i.IsDel);
                // A channel price is sent to Taobao first. A refusal leaves this product's item
                // and channel prices unchanged and adds a SyncError.
                if (item != null && UpdateOnTaobao(item, item.ProductName, newPrice(item.SalesPrice), syncErrors))
                {
                    item.SalesPrice = newPrice(item.SalesPrice);
                    // Channel rows are repriced here without an IsDel filter, so deleted rows
                    // change as well.
                    _channelProductRepository.Filter(c => c.ProductID == productID && c.ChannelCode == channelCode).ToList().ForEach(c => c.SalesPrice = newPrice(c.SalesPrice));
                }
            }
            SaveAll();
            return 0;
        }

        /// <summary>
        /// 批量改标题：新标题 = prefix + (titleItem为空时为原标题，否则为titleItem) + suffix。有商品的标题改后为空或超过25个字符时
        /// 不修改任何商品，返回该商品ID；否则返回"0"，淘宝店铺拒绝的记入syncErrors
        /// </summary>
        public string UpdateTitle(List<int> productIDs, string titleItem, string prefix, string suffix, string channelCode, ref List<SyncError> syncErrors)
        {
            // For example, prefix "New ", an empty titleItem and suffix "!" turn "Tea" into "New
            // Tea!".
            Func<string, string> newTitle = name => (prefix ?? "") + (string.IsNullOrEmpty(titleItem) ? name : titleItem) + (suffix ?? "");
            bool platform = channelCode == Platform;
            foreach (int productID in productIDs)
            {
                ProductEntity product = GetProductByID(productID);
                // For a channel, the current name is the channel name, falling back to the product
                // name.
                string title = newTitle(platform ? (product == null ? "" : product.Name) : GetItemInChannelProductName(productID, channelCode));
                // Length counts UTF-16 characters, and the check uses the untrimmed title.
                if (title.Trim().Length == 0 || title.Length > 25)
                {
                    return productID.ToString();
                }
            }
            foreach (int productID in productIDs)
            {
                if (platform)
                {
                    ProductEntity product = GetProductByID(productID);
                    if (product != null)
                    {
                        product.Name = newTitle(product.Name);
                    }
                    continue;
                }
                ItemInChannel item = _itemRepository.Find(i => i.ProductID == productID && i.ChannelCode == channelCode && !i.IsDel);
                // The title sent and stored is built from the channel item's name, and the price
                // is resent unchanged.
                if (item != null && UpdateOnTaobao(item, newTitle(item.ProductName), item.SalesPrice, syncErrors))
                {
                    item.ProductName = newTitle(item.ProductName);
                }
            }
            SaveAll();
            return "0";
        }

        /// <summary>
        /// Sends the title and price together. On failure it adds a SyncError and returns false
        /// instead of throwing.
        /// </summary>
        private bool UpdateOnTaobao(ItemInChannel item, string title, decimal price, List<SyncError> syncErrors)
        {
            try
            {
                SyncToTaobao(item.ChannelCode, "item/update", item.NumIID, new NameValueCollection
                {
                    { "title", title },
                    { "price", price.ToString(CultureInfo.InvariantCulture) }
                });
                return true;
            }
            catch (Exception ex)
            {
                var syncError = new SyncError();
                AddSyncError(syncError, item.ProductName, item.ChannelCode, ex.Message);
                syncErrors.Add(syncError);
                return false;
            }
        }

        /// <summary>
        /// 授权已过期的淘宝店铺的名称，没有时为空串。channelCode为平台时查商品所在的所有渠道
        /// </summary>
        public string IsOutOfDate(string channelCode, List<int> productIDs)
        {
            productIDs = productIDs ?? new List<int>();
            // An empty channel or the platform code checks every channel that holds a live item of
            // the given products.
            List<string> codes = string.IsNullOrEmpty(channelCode) || channelCode == Platform
                ? _itemRepository.Filter(i => productIDs.Contains(i.ProductID) && !i.IsDel).Select(i => i.ChannelCode).Distinct().ToList()
                : new List<string> { channelCode };
            // A shop whose channel is in codes but not among the working shops counts as expired,
            // and the first one found is named.
            var working = new ShopService().GetWorkingShop().Select(s => s.ChannelCode).ToList();
            Shop expired = _shopRepository.Find(s => codes.Contains(s.ChannelCode) && !working.Contains(s.ChannelCode));
            return expired == null ? string.Empty : expired.Title;
        }

        public string TopProduct(int productID)
        {
            // The position functions receive the old index and the count of the other products.
            // Move clamps the result, so Up on the first product or Down on the last leaves it in
            // place.
            return Move(productID, (index, count) => 0);
        }

        public string UpProduct(int productID)
        {
            return Move(productID, (index, count) => index - 1);
        }

        public string DownProduct(int productID)
        {
            return Move(productID, (index, count) => index + 1);
        }

        public string BottomProduct(int productID)
        {
            // count places the product after all the others.
            return Move(productID, (index, count) => count);
        }

        /// <summary>
        /// 把商品移到列表（Sort大的在前）中position(原位置, 其余商品数)给出的位置，再按位置重排Sort
        /// </summary>
        private string Move(int productID, Func<int, int, int> position)
        {
            // This is the same order as the product list, so the moves match what the page shows.
            List<ProductEntity> list = Filter(p => !p.IsDel).OrderByDescending(p => p.Sort).ThenByDescending(p => p.ID).ToList();
            int index = list.FindIndex(p => p.ID == productID);
            if (index < 0)
            {
                return new Error("-1", "商品不存在或已删除").ToJson();
            }
            ProductEntity product = list[index];
            list.RemoveAt(index);
            // For example, moving the third of five up uses index 2, removes the product, and
            // inserts it at 1.
            list.Insert(Math.Max(0, Math.Min(list.Count, position(index, list.Count))), product);
            for (int i = 0; i < list.Count; i++)
            {
                // Sort is renumbered from the count down to 1. Every undeleted product gets a
                // distinct value, and the top one gets the largest.
                list[i].Sort = list.Count - i;
            }
            Repository.SaveChanges();
            return Error.Empty.ToJson();
        }

        /// <summary>
        /// 商品出售中的渠道代码
        /// </summary>
        public IEnumerable<string> GetProductInChannelList(int productID)
        {
            return _itemRepository.Filter(i => i.ProductID == productID && !i.IsDel && i.Status == 1).Select(i => i.ChannelCode).ToList();
        }

        /// <summary>
        /// 商品出售中的渠道代码及其在该渠道中的名称
        /// </summary>
        public Dictionary<string, string> GetItemInChannelInfoList(int productID)
        {
            // Expects at most one live on-sale item per channel, because ToDictionary rejects
            // duplicate keys.
            return _itemRepository.Filter(i => i.ProductID == productID && !i.IsDel && i.Status == 1).ToDictionary(i => i.ChannelCode, i => i.ProductName);
        }

        public List<int> GetThisChannelProduct(string channelCode)
        {
            return _itemRepository.Filter(i => i.ChannelCode == channelCode && !i.IsDel).Select(i => i.ProductID).Distinct().ToList();
        }

        public void DeleteProductByChannel(string channelCode, int productID)
        {
            // Only local rows are marked deleted and nothing is sent to Taobao. Items that are
            // already deleted are included.
            foreach (ItemInChannel item in _itemRepository.Filter(i => i.ProductID == productID && i.ChannelCode == channelCode).ToList())
            {
                item.IsDel = true;
                item.Status = 0;
            }
            _channelProductRepository.Filter(c => c.ProductID == productID && c.ChannelCode == channelCode).ToList().ForEach(c => c.IsDel = true);
            SaveAll();
            // Recomputes the product's on-sale flag now that this channel no longer counts.
            SetProductState(productID);
        }

        public string StartTaobaoFullDownload(string session, string nick, string code)
        {
            // Returns the task key that the middle platform assigns.
            return (string)_middlePlatform.Call("download/start", new NameValueCollection { { "session", session }, { "nick", nick }, { "code", code } })["key"];
        }

        /// <summary>
        /// 中台一次下载一页商品：每次查询进度时把新下载到的商品写入渠道code
        /// </summary>
        public ImportResult GetTaobaoDownloadStatus(string keyId)
        {
            // The reply must carry items, code, success, fail and finished.
            JObject status = _middlePlatform.Call("download/status", new NameValueCollection { { "key", keyId } });
            foreach (JToken downloaded in status["items"])
            {
                // Each downloaded item is written and saved one at a time, so items processed
                // before a failure stay saved.
                ImportItem((string)status["code"], downloaded);
            }
            return new ImportResult { SuccessCount = (int)status["success"], FailCount = (int)status["fail"], Finished = (bool)status["finished"] };
        }

        /// <summary>
        /// 把一个淘宝商品写入渠道：渠道中已有该淘宝商品时更新它，否则按它新建商品（统一价）
        /// </summary>
        private void ImportItem(string channelCode, JToken downloaded)
        {
            long numIID = (long)downloaded["num_iid"];
            decimal price = (decimal)downloaded["price"];
            // Items are matched by channel and Taobao ID, including deleted ones, so a re-download
            // revives them.
            ItemInChannel item = _itemRepository.Find(i => i.ChannelCode == channelCode && i.NumIID == numIID);
            if (item == null)
            {
                // No details are posted, so SaveProduct gives the new product one detail at this
                // price. TBPID holds the Taobao ID.
                var product = new ProductEntity { Name = (string)downloaded["title"], OuterCode = (string)downloaded["outer_id"], SalesPrice = price, Stock = (int)downloaded["num"], TBPID = numIID };
                // SaveProduct saves the product and its detail before the item is added.
                item = new ItemInChannel { ProductID = SaveProduct(new ProductView { Product = product }, null), ChannelCode = channelCode, NumIID = numIID };
                _itemRepository.Add(item);
            }
            item.ProductName = (string)downloaded["title"];
            item.ProductNo = (string)downloaded["outer_id"];
            item.SalesPrice = price;
            // Any approve_status other than "onsale" imports the item as off sale.
            item.Status = (string)downloaded["approve_status"] == "onsale" ? 1 : 0;
            item.IsDel = false;
            foreach (ProductDetail detail in _detailRepository.Filter(d => d.ProductID == item.ProductID).ToList())
            {
                ProductInChannel channelProduct = _channelProductRepository.Find(c => c.ProductDetailID == detail.ID && c.ChannelCode == channelCode);
                if (channelProduct == null)
                {
                    // New channel rows start at the item price. Existing rows keep their price and
                    // are only revived.
                    channelProduct = new ProductInChannel { ProductID = item.ProductID, ProductDetailID = detail.ID, ChannelCode = channelCode, GoodsNo = detail.GoodsNo, SalesPrice = price };
                    _channelProductRepository.Add(channelProduct);
                }
                channelProduct.IsDel = false;
            }
            SaveAll();
            // Sets the product's on-sale flag from its items after everything is saved.
            SetProductState(item.ProductID);
        }

        public List<long> ClearTaobaoDownloadTask(string keyId)
        {
            // failed is a JSON array of Taobao IDs, each cast to long.
            return _middlePlatform.Call("download/clear", new NameValueCollection { { "key", keyId } })["failed"].Select(f => (long)f).ToList();
        }

        public string StartTaobaoPartDownload(string session, string nick, List<long> numIids, string code)
        {
            // Taobao IDs are sent comma-joined, so [11, 12] becomes "11,12". The same start method
            // as the full download is used.
            var values = new NameValueCollection { { "session", session }, { "nick", nick }, { "code", code }, { "num_iids", string.Join(",", numIids) } };
            return (string)_middlePlatform.Call("download/start", values)["key"];
        }

        /// <summary>
        /// 商品的各个规格（商品明细）
        /// </summary>
        public IEnumerable<SpecResult> GetSpecByProductID(int productID)
        {
            return _detailRepository.Filter(d => d.ProductID == productID).OrderBy(d => d.ID)
                .Select(d => new SpecResult { ProductID = productID, ProductDetailID = d.ID, Specification = d.Specification, SalesPrice = d.SalesPrice }).ToList();
        }
    }
}

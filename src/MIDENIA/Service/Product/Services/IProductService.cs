/*
 * Declares the product operations behind the product pages. It covers lookups and paged lists,
 * saving products with their details, and publishing, taking down and deleting them in sales
 * channels. It also covers batch price and title changes, list ordering, shop-category links, and
 * Taobao downloads through the middle platform.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Product.Messaging;
using MIDENIA.MetaData.Product.Model;
using MIDENIA.MetaData.Product.View;
using MIDENIA.Service.Product.Entities;

namespace MIDENIA.Service.Product.Services
{
    public interface IProductService : IService<MetaData.Product.Model.Product>
    {
        List<ProductLine> GetProductLineInfo();

        ProductLine GetProductLineByID(int productLineID);

        /// <summary>
        /// where is a SQL condition; groupKey is a tab key such as "d1", and an unknown key adds no
        /// condition.
        /// </summary>
        int GetProductCount(string where, string groupKey);

        /// <summary>
        /// groups is a comma list such as "Tab-d1". The text after each dash selects a tab
        /// condition that is ANDed onto where, and pages are returned highest Sort first.
        /// </summary>
        IList<ProductViewReport> GetProductList(string where, string groups, int pageIndex, int pageSize, out int total);

        /// <summary>
        /// Gives the same result as GetProductList, with the out parameter moved first.
        /// </summary>
        IList<ProductViewReport> GetPagedProduct(out int total, string where, string groups, int pageIndex, int pageSize);

        /// <summary>
        /// A null condition matches every undeleted product. A partner appCode restricts the result
        /// to products with a live item in that channel.
        /// </summary>
        List<MetaData.Product.Model.Product> SearchProducts(string condition, string appCode);

        MetaData.Product.Model.Product GetProductByID(int productID);

        ProductView GetProductView(int productID);

        ProductDetail GetProductDetail(int productID);

        ProductFoodSecurityInfo GetProductFoodSecurityInfo(int productID);

        void SetProductNoBold(int productID);

        string GetItemInChannelProductName(int productID, string channelCode);

        /// <summary>
        /// Always returns two entries, previous then next, either of which may be null.
        /// </summary>
        List<MetaData.Product.Model.Product> GetPreAndNextProduct(int productID, string appCode);

        string GetTBCategoryName(long tbcid);

        /// <summary>
        /// The result is keyed 0 for the lowest detail price and 1 for the highest, both as text.
        /// </summary>
        Dictionary<int, string> GetSKUPriceRange(ProductView productView);

        /// <summary>
        /// An ID of 0 creates a product. Any other ID must name an undeleted product or a
        /// BizException is thrown.
        /// </summary>
        int SaveProduct(ProductView productView, ProductFoodSecurityInfo foodSecurityInfo);

        void UpdateProductInfo(MetaData.Product.Model.Product product);

        /// <summary>
        /// syncErrors must not be null; every refused channel or missing product adds one entry.
        /// </summary>
        void PublishProduct(SetOnSaleRequest request, ref List<SyncError> syncErrors);

        void SetProductOnSale(SetOnSaleRequest request, ref List<SyncError> syncErrors);

        /// <summary>
        /// syncError is filled in when the channel refuses. Categories are set only when it
        /// accepts.
        /// </summary>
        void PublishToSingleChannel(ChannelItemView channelItemView, DestributionPrice destributionPrice, List<int> productInCategoryCategoryIDs, ref SyncError syncError);

        /// <summary>
        /// A refused Taobao sync is not caught and propagates to the caller.
        /// </summary>
        void SetProductInStock(List<int> productIDs, List<string> channelCodes);

        void DeleteProduct(int productID);

        void SetProductState(int productID);

        List<ProductSpecForDestributionModel> ConvertToProductSpecForDestributionModel(string channelCode, int productID);

        List<int> GetProductInCategoryIDsByProductID(int productID, string channelCode);

        List<ProductCategory> GetProductInCategoryInfo(string channelCode);

        string SetMultiProductInCategoryForMultiProduct(List<int> categoryIDs, List<int> productIDs, string channelCode);

        string RecommendToChannel(RecommendInfo recommendInfo);

        string UnRecommendToChannel(RecommendInfo recommendInfo);

        /// <summary>
        /// Returns 0 on success. Otherwise it returns the ID of the first product whose price would
        /// drop below 0, and in that case nothing is changed.
        /// </summary>
        int UpdatePrice(UpdatePrice updatePrice, ref List<SyncError> syncErrors);

        /// <summary>
        /// Returns "0" on success. Otherwise it returns, as text, the ID of the first product whose
        /// new title would be blank or longer than 25 characters, and no title is changed.
        /// </summary>
        string UpdateTitle(List<int> productIDs, string titleItem, string prefix, string suffix, string channelCode, ref List<SyncError> syncErrors);

        /// <summary>
        /// Returns the title of one shop whose authorization is not among the working shops, or an
        /// empty string when there is none.
        /// </summary>
        string IsOutOfDate(string channelCode, List<int> productIDs);

        /// <summary>
        /// TopProduct, UpProduct, DownProduct and BottomProduct reorder the undeleted product list
        /// and return an Error serialized as JSON.
        /// </summary>
        string TopProduct(int productID);

        string UpProduct(int productID);

        string DownProduct(int productID);

        string BottomProduct(int productID);

        IEnumerable<string> GetProductInChannelList(int productID);

        /// <summary>
        /// Maps each channel where the product is live and on sale to the product's name in that
        /// channel.
        /// </summary>
        Dictionary<string, string> GetItemInChannelInfoList(int productID);

        /// <summary>
        /// 渠道中（未删除）的商品ID
        /// </summary>
        List<int> GetThisChannelProduct(string channelCode);

        /// <summary>
        /// 从渠道中删除商品（只删本系统中的渠道商品）
        /// </summary>
        void DeleteProductByChannel(string channelCode, int productID);

        /// <summary>
        /// 经中台开始下载淘宝店铺的全部商品到渠道code，返回任务ID
        /// </summary>
        string StartTaobaoFullDownload(string session, string nick, string code);

        /// <summary>
        /// 下载进度；下载到的商品写为商品和渠道商品
        /// </summary>
        ImportResult GetTaobaoDownloadStatus(string keyId);

        /// <summary>
        /// 结束下载任务，返回下载失败的淘宝商品ID
        /// </summary>
        List<long> ClearTaobaoDownloadTask(string keyId);

        /// <summary>
        /// 经中台开始下载淘宝店铺中的指定商品，返回任务ID
        /// </summary>
        string StartTaobaoPartDownload(string session, string nick, List<long> numIids, string code);

        /// <summary>
        /// Returns the product's details in ID order as SpecResult rows.
        /// </summary>
        IEnumerable<SpecResult> GetSpecByProductID(int productID);
    }
}

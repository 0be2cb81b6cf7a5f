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

        int GetProductCount(string where, string groupKey);

        IList<ProductViewReport> GetProductList(string where, string groups, int pageIndex, int pageSize, out int total);

        IList<ProductViewReport> GetPagedProduct(out int total, string where, string groups, int pageIndex, int pageSize);

        List<MetaData.Product.Model.Product> SearchProducts(string condition, string appCode);

        MetaData.Product.Model.Product GetProductByID(int productID);

        ProductView GetProductView(int productID);

        ProductDetail GetProductDetail(int productID);

        ProductFoodSecurityInfo GetProductFoodSecurityInfo(int productID);

        void SetProductNoBold(int productID);

        string GetItemInChannelProductName(int productID, string channelCode);

        List<MetaData.Product.Model.Product> GetPreAndNextProduct(int productID, string appCode);

        string GetTBCategoryName(long tbcid);

        Dictionary<int, string> GetSKUPriceRange(ProductView productView);

        int SaveProduct(ProductView productView, ProductFoodSecurityInfo foodSecurityInfo);

        void UpdateProductInfo(MetaData.Product.Model.Product product);

        void PublishProduct(SetOnSaleRequest request, ref List<SyncError> syncErrors);

        void SetProductOnSale(SetOnSaleRequest request, ref List<SyncError> syncErrors);

        void PublishToSingleChannel(ChannelItemView channelItemView, DestributionPrice destributionPrice, List<int> productInCategoryCategoryIDs, ref SyncError syncError);

        void SetProductInStock(List<int> productIDs, List<string> channelCodes);

        void DeleteProduct(int productID);

        void SetProductState(int productID);

        List<ProductSpecForDestributionModel> ConvertToProductSpecForDestributionModel(string channelCode, int productID);

        List<int> GetProductInCategoryIDsByProductID(int productID, string channelCode);

        List<ProductCategory> GetProductInCategoryInfo(string channelCode);

        string SetMultiProductInCategoryForMultiProduct(List<int> categoryIDs, List<int> productIDs, string channelCode);

        string RecommendToChannel(RecommendInfo recommendInfo);

        string UnRecommendToChannel(RecommendInfo recommendInfo);

        int UpdatePrice(UpdatePrice updatePrice, ref List<SyncError> syncErrors);

        string UpdateTitle(List<int> productIDs, string titleItem, string prefix, string suffix, string channelCode, ref List<SyncError> syncErrors);

        string IsOutOfDate(string channelCode, List<int> productIDs);

        string TopProduct(int productID);

        string UpProduct(int productID);

        string DownProduct(int productID);

        string BottomProduct(int productID);

        IEnumerable<string> GetProductInChannelList(int productID);

        Dictionary<string, string> GetItemInChannelInfoList(int productID);

        IEnumerable<SpecResult> GetSpecByProductID(int productID);
    }
}

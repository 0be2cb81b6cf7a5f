/*
 * Reads and updates product lines. It also finds a product in a shop category by reading category
 * links first and then looking among products.
 */
using System.Linq;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Product.Model;
using MIDENIA.Service.Product.Services.Interfaces;
using ProductEntity = MIDENIA.MetaData.Product.Model.Product;

namespace MIDENIA.Service.Product.Services
{
    /// <summary>
    /// 产品线（品牌）
    /// </summary>
    public class ProductLineService : Service<ProductLine>, IProductLineService
    {
        private readonly Repository<ProductInCategory> _inCategoryRepository = new Repository<ProductInCategory>();
        private readonly Repository<ProductEntity> _productRepository = new Repository<ProductEntity>();

        public ProductLine GetProductLineByID(int id)
        {
            return Find(l => l.ID == id);
        }

        public int Modify(int id, decimal salesPriceRateMin, decimal salesPriceRateMax, decimal distributionPriceRate, decimal wholeSalePriceRate)
        {
            ProductLine line = Find(l => l.ID == id);
            if (line == null)
            {
                // 0 signals a missing line, which matches the saved count returned otherwise.
                return 0;
            }
            line.SalesPriceRateMin = salesPriceRateMin;
            line.SalesPriceRateMax = salesPriceRateMax;
            line.DistributionPriceRate = distributionPriceRate;
            line.WholeSalePriceRate = wholeSalePriceRate;
            return Repository.SaveChanges();
        }

        public ProductEntity GetFirstProductInCategory(int categoryID)
        {
            // The link rows are read first, and their product IDs become a list filter for the
            // product lookup.
            var productIDs = _inCategoryRepository.Filter(c => c.CategoryID == categoryID).Select(c => c.ProductID).ToList();
            // Returns one undeleted product among those IDs; no ordering is applied here when
            // several match.
            return _productRepository.Find(p => !p.IsDel && productIDs.Contains(p.ID));
        }
    }
}

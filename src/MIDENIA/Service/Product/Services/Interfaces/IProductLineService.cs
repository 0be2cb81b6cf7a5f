/*
 * Reads product lines, rewrites their four price ratios, and finds a product placed in a shop
 * category.
 */
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Product.Model;

namespace MIDENIA.Service.Product.Services.Interfaces
{
    public interface IProductLineService : IService<ProductLine>
    {
        /// <summary>
        /// Returns null when no line has that ID.
        /// </summary>
        ProductLine GetProductLineByID(int id);

        /// <summary>
        /// 改写产品线的售价、分销价和批发价比例
        /// </summary>
        int Modify(int id, decimal salesPriceRateMin, decimal salesPriceRateMax, decimal distributionPriceRate, decimal wholeSalePriceRate);

        /// <summary>
        /// 店铺分类中的第一个未删除商品，分类中没有商品时为null
        /// </summary>
        MetaData.Product.Model.Product GetFirstProductInCategory(int categoryID);
    }
}

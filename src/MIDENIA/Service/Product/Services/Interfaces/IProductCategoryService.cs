/*
 * Covers shop-category lookup and name checks, Add and Modify that report success as a bool,
 * cascading deletes, and listing and editing commission rates.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Product.Model;

namespace MIDENIA.Service.Product.Services.Interfaces
{
    public interface IProductCategoryService : IService<ProductCategory>
    {
        ProductCategory GetProductCategory(int id);

        /// <summary>
        /// 没有叫这个名称的店铺分类时为true
        /// </summary>
        bool IsNameUnused(string name);

        /// <summary>
        /// 除id之外没有叫这个名称的店铺分类时为true
        /// </summary>
        bool IsNameUnused(string name, int id);

        new bool Add(ProductCategory category);

        new bool Modify(ProductCategory category);

        /// <summary>
        /// Returns how many categories were deleted, with descendants counted.
        /// </summary>
        int DeleteCategory(int id);

        /// <summary>
        /// Every id must be numeric. The result is "ok" when at least one category was deleted,
        /// otherwise "no".
        /// </summary>
        string DeleteCategories(List<string> ids);

        int GetCommissionRatioCount(string where, string key);

        List<ProductCategory> GetCommissionRatioList(string where, string groups, int pageSize, int pageIndex, out int total);

        /// <summary>
        /// The result is "ok" only when every distinct id was updated.
        /// </summary>
        string ModifyCommissionRate(List<string> ids, decimal rate, decimal nextRate);
    }
}

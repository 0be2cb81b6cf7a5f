/*
 * Contract over the generic Category service; in CategoryService, the one-argument GetCategoryByID
 * is the two-argument one called with parentVID 0.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Category.Model;
using MIDENIA.MetaData.Category.View;

namespace MIDENIA.Portal.Taobao.Services
{
    public interface ICategoryService : IService<Category>
    {
        List<Category> GetCategoryList(long parentID);

        CategoryView GetCategoryByID(long categoryID);

        CategoryView GetCategoryByID(long categoryID, long parentVID);

        string GetCategoryByTBCID(long categoryID);
    }
}

/*
 * Service contract for product-to-category links that has only the inherited members.
 */
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Product.Model;

namespace MIDENIA.Service.Product.Services.Interfaces
{
    public interface IProductInCategoryService : IService<ProductInCategory>
    {
    }
}

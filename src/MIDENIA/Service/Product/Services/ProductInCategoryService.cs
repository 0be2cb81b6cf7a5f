using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Product.Model;
using MIDENIA.Service.Product.Services.Interfaces;

namespace MIDENIA.Service.Product.Services
{
    /// <summary>
    /// All members come from Service&lt;ProductInCategory&gt;; this class adds none of its own.
    /// </summary>
    public class ProductInCategoryService : Service<ProductInCategory>, IProductInCategoryService
    {
    }
}

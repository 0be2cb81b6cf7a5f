/*
 * Repository for product detail rows that adds nothing to the generic Repository.
 */
using MIDENIA.Framework.Data;
using MIDENIA.MetaData.Product.Model;

namespace MIDENIA.Service.Product.Repositories
{
    public class ProductDetailRepository : Repository<ProductDetail>
    {
    }
}

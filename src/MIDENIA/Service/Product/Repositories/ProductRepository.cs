/*
 * Repository for product rows that adds nothing to the generic Repository.
 */
using MIDENIA.Framework.Data;

namespace MIDENIA.Service.Product.Repositories
{
    public class ProductRepository : Repository<MIDENIA.MetaData.Product.Model.Product>
    {
    }
}

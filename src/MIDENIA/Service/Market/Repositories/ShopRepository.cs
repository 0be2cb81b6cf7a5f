/*
 * Repository for Shop rows, adding nothing to the generic Repository base.
 */
using MIDENIA.Framework.Data;
using MIDENIA.MetaData.Market.Model;

namespace MIDENIA.Service.Market.Repositories
{
    public class ShopRepository : Repository<Shop>
    {
    }
}

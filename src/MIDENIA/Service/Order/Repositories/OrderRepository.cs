/*
 * Repository for order rows; it only inherits the generic Repository members.
 */
using MIDENIA.Framework.Data;

namespace MIDENIA.Service.Order.Repositories
{
    public class OrderRepository : Repository<MetaData.Order.Model.Order>
    {
    }
}

/*
 * Repository for OrderTag rows; it only inherits the generic Repository members.
 */
using MIDENIA.Framework.Data;
using MIDENIA.MetaData.Order.Model;

namespace MIDENIA.Service.Order.Repositories
{
    public class OrderTagRepository : Repository<OrderTag>
    {
    }
}

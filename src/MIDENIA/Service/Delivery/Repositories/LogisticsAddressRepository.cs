/*
 * Repository for LogisticsAddress rows, adding nothing to the generic Repository base.
 */
using MIDENIA.Framework.Data;
using MIDENIA.MetaData.Delivery.Model;

namespace MIDENIA.Service.Delivery.Repositories
{
    public class LogisticsAddressRepository : Repository<LogisticsAddress>
    {
    }
}

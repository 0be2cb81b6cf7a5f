/*
 * Data access for Customer rows through the generic base Repository.
 */
using MIDENIA.Framework.Data;

namespace MIDENIA.Service.Customer.Repositories
{
    public class CustomerRepository : Repository<MetaData.Customer.Model.Customer>
    {
    }
}

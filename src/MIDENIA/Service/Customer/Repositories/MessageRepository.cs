/*
 * Data access for Message rows through the generic base Repository.
 */
using MIDENIA.Framework.Data;
using MIDENIA.MetaData.Customer.Model;

namespace MIDENIA.Service.Customer.Repositories
{
    public class MessageRepository : Repository<Message>
    {
    }
}

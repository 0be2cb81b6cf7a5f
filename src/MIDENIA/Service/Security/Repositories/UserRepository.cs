/*
 * Typed repository for User entities, which UserService passes to its base service.
 */
using MIDENIA.Framework.Data;
using MIDENIA.MetaData.Security.Model;

namespace MIDENIA.Service.Security.Repositories
{
    public class UserRepository : Repository<User>
    {
    }
}

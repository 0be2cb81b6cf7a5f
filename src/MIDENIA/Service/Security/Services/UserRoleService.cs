/*
 * Service over UserRole links, offering only the generic base operations.
 */
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Security.Model;
using MIDENIA.Service.Security.Services.Interfaces;

namespace MIDENIA.Service.Security.Services
{
    public class UserRoleService : Service<UserRole>, IUserRoleService
    {
    }
}

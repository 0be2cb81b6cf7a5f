/*
 * Service contract for UserRole links, adding nothing to the generic IService.
 */
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Security.Model;

namespace MIDENIA.Service.Security.Services.Interfaces
{
    public interface IUserRoleService : IService<UserRole>
    {
    }
}

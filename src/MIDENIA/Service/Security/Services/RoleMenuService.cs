using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Security.Model;
using MIDENIA.Service.Security.Services.Interfaces;

namespace MIDENIA.Service.Security.Services
{
    public class RoleMenuService : Service<RoleMenu>, IRoleMenuService
    {
    }
}

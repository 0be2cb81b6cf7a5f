/*
 * Typed repository for Menu entities; RoleMenuService creates one to load menus by ID.
 */
using MIDENIA.Framework.Data;

namespace MIDENIA.Service.Security.Repositories
{
    public class MenuRepository : Repository<MIDENIA.MetaData.Security.Model.Menu>
    {
    }
}

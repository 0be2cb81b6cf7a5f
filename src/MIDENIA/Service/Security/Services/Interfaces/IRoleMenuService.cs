/*
 * Contract for a role's menus within one channel (app code): its top-level menus, the menus under
 * one of them, and removal of the role's menu links.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Security.Model;

namespace MIDENIA.Service.Security.Services.Interfaces
{
    public interface IRoleMenuService : IService<RoleMenu>
    {
        /// <summary>
        /// 角色在该渠道有菜单的顶层菜单
        /// </summary>
        List<Menu> GetParentMenuByUserRoleAndAppCode(int roleID, string appCode);

        /// <summary>
        /// 角色在该渠道可用的、属于顶层菜单parentID的菜单
        /// </summary>
        List<Menu> GetLeftMenu(int roleID, string appCode, int parentID);

        /// <summary>
        /// Removes every menu link of the role and returns the rows saved.
        /// </summary>
        int RemoveRoleMenusByRoleID(int roleID);
    }
}

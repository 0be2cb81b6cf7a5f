/*
 * Contract for roles and their menu links. A role can be added or modified alone, or modified
 * together with its links. Deleting removes roles by ID, and listing returns a page of roles.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Security.Model;

namespace MIDENIA.Service.Security.Services.Interfaces
{
    public interface IRoleService : IService<Role>
    {
        /// <summary>
        /// 只添加角色，添加后role.ID为新角色的ID
        /// </summary>
        int AddRoleOnly(Role role);

        /// <summary>
        /// 添加角色的菜单，返回写入的行数
        /// </summary>
        int AddRole(List<RoleMenu> roleMenus);

        Role GetRole(int id);

        /// <summary>
        /// Saves only the role's own fields and leaves its menu links untouched.
        /// </summary>
        int ModifyOnly(Role role);

        /// <summary>
        /// 修改角色，并以roleMenus替换它的菜单
        /// </summary>
        int Modify(Role role, List<RoleMenu> roleMenus, string createdBy, string modifiedBy);

        /// <summary>
        /// Deletes the roles with these IDs.
        /// </summary>
        int DeleteRolesByIDs(List<int> ids);

        /// <summary>
        /// Returns one page of roles and puts the total count in total.
        /// </summary>
        List<Role> GetRoleList(string where, string groups, int pageSize, int pageIndex, out int total);
    }
}

/*
 * Manages roles together with their RoleMenu links. Roles go through the base service's
 * repository, and links go through a second repository that is saved on its own. Modify replaces a
 * role's links wholesale. Delete removes roles and their links, and both the base Remove and
 * DeleteRolesByIDs follow this path. Methods that write to both repositories return the two saved
 * row counts added together, except DeleteRolesByIDs.
 */
using System.Collections.Generic;
using System.Linq;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Security.Model;
using MIDENIA.Service.Security.Services.Interfaces;

namespace MIDENIA.Service.Security.Services
{
    public class RoleService : Service<Role>, IRoleService
    {
        /// <summary>
        /// Holds pending RoleMenu changes until its own SaveChanges; saving roles does not write
        /// them.
        /// </summary>
        private readonly Repository<RoleMenu> _roleMenuRepository = new Repository<RoleMenu>();

        public int AddRoleOnly(Role role)
        {
            return Add(role);
        }

        public int AddRole(List<RoleMenu> roleMenus)
        {
            // Links are only queued by Add and are written by the SaveChanges below; an empty list
            // writes nothing.
            roleMenus.ForEach(_roleMenuRepository.Add);
            return _roleMenuRepository.SaveChanges();
        }

        public Role GetRole(int id)
        {
            // Loads one role by primary key.
            return Repository.Get(id);
        }

        public int ModifyOnly(Role role)
        {
            return Modify(role);
        }

        public int Modify(Role role, List<RoleMenu> roleMenus, string createdBy, string modifiedBy)
        {
            // All current links of the role are queued for removal before the new ones are queued,
            // so the result holds exactly roleMenus.
            _roleMenuRepository.Filter(r => r.RoleID == role.ID).ToList().ForEach(_roleMenuRepository.Remove);
            roleMenus.ForEach(_roleMenuRepository.Add);
            // The role is saved first, then the links; the result is the role rows plus the link
            // rows.
            return Modify(role) + _roleMenuRepository.SaveChanges();
        }

        /// <summary>
        /// 删除角色及其菜单
        /// </summary>
        public override int Remove(Role role)
        {
            // Removing one role goes through the bulk delete so its menu links go too.
            return DeleteRolesByIDs(new List<int> { role.ID });
        }

        public int DeleteRolesByIDs(List<int> ids)
        {
            // Roles and their links are queued, links are saved before roles, and only the role
            // row count is returned.
            Repository.Filter(r => ids.Contains(r.ID)).ToList().ForEach(Repository.Remove);
            _roleMenuRepository.Filter(r => ids.Contains(r.RoleID)).ToList().ForEach(_roleMenuRepository.Remove);
            _roleMenuRepository.SaveChanges();
            return Repository.SaveChanges();
        }

        public List<Role> GetRoleList(string where, string groups, int pageSize, int pageIndex, out int total)
        {
            // The where text goes straight to GetPaged with ID as the sort column.
            return Repository.GetPaged(where, "ID", pageSize, pageIndex, out total);
        }
    }
}

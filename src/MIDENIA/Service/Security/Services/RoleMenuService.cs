/*
 * Builds a role's menu tree for one channel from its RoleMenu links. RoleMenus turns the links
 * into the linked menus, the top-level list is derived from those, and the side menu filters them
 * by parent. It also deletes all links of a role.
 */
using System.Collections.Generic;
using System.Linq;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Security.Model;
using MIDENIA.Service.Security.Repositories;
using MIDENIA.Service.Security.Services.Interfaces;

namespace MIDENIA.Service.Security.Services
{
    public class RoleMenuService : Service<RoleMenu>, IRoleMenuService
    {
        /// <summary>
        /// Menus linked to the role for this channel, ordered by ID; no links gives an empty list.
        /// </summary>
        private List<Menu> RoleMenus(int roleID, string appCode)
        {
            var menuIDs = Filter(r => r.RoleID == roleID && r.AppCode == appCode).Select(r => r.MenuID).ToList();
            return new MenuRepository().Filter(m => menuIDs.Contains(m.ID)).OrderBy(m => m.ID).ToList();
        }

        public List<Menu> GetParentMenuByUserRoleAndAppCode(int roleID, string appCode)
        {
            // A linked child menu contributes its parent's ID and a linked top menu its own, e.g.
            // linked menus 5 (top) and 12 (parent 7) give 5 and 7; only menus with ParentID 0 are
            // then kept.
            var ids = RoleMenus(roleID, appCode).Select(m => m.ParentID == 0 ? m.ID : m.ParentID).ToList();
            return new MenuRepository().Filter(m => m.ParentID == 0 && ids.Contains(m.ID)).OrderBy(m => m.ID).ToList();
        }

        public List<Menu> GetLeftMenu(int roleID, string appCode, int parentID)
        {
            // Only direct children of parentID that the role links itself; unlinked siblings are
            // left out.
            return RoleMenus(roleID, appCode).Where(m => m.ParentID == parentID).ToList();
        }

        public int RemoveRoleMenusByRoleID(int roleID)
        {
            // Every link of the role, in all channels, is queued for removal and committed by one
            // SaveChanges, whose count is returned.
            Filter(r => r.RoleID == roleID).ToList().ForEach(Repository.Remove);
            return Repository.SaveChanges();
        }
    }
}

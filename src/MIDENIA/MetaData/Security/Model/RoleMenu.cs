/*
 * Join row granting a menu to a role for one AppCode, so the same role and menu pair can appear in
 * several rows with different AppCode values.
 */
using System;

namespace MIDENIA.MetaData.Security.Model
{
    /// <summary>
    /// 角色在某渠道(AppCode)可用的菜单
    /// </summary>
    public class RoleMenu
    {
        public int ID { get; set; }

        public int RoleID { get; set; }

        public int MenuID { get; set; }

        public string AppCode { get; set; }

        public string CreatedBy { get; set; }

        public DateTime DateCreated { get; set; }

        public string ModifiedBy { get; set; }

        public DateTime DateModified { get; set; }
    }
}

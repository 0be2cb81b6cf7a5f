/*
 * Role with a free-string Status and audit fields; RoleMenu and UserRole refer to it by RoleID.
 */
using System;

namespace MIDENIA.MetaData.Security.Model
{
    /// <summary>
    /// 角色
    /// </summary>
    public class Role
    {
        public int ID { get; set; }

        public string RoleName { get; set; }

        public string Status { get; set; }

        public string CreatedBy { get; set; }

        public DateTime rowCreatedDate { get; set; }

        public string ModifiedBy { get; set; }

        public DateTime rowModifiedDate { get; set; }
    }
}

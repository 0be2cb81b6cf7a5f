/*
 * List row of a user with the role name beside RoleID; it carries no Password.
 */
using System;

namespace MIDENIA.MetaData.Security.Report
{
    /// <summary>
    /// 用户列表：用户及其角色名称
    /// </summary>
    public class UserReport
    {
        public int ID { get; set; }

        public string UserCode { get; set; }

        public string Status { get; set; }

        public int RoleID { get; set; }

        public string RoleName { get; set; }

        public DateTime DateLogined { get; set; }
    }
}

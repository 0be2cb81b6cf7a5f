/*
 * Join row linking a user to a role by their IDs.
 */
namespace MIDENIA.MetaData.Security.Model
{
    /// <summary>
    /// 用户所属角色
    /// </summary>
    public class UserRole
    {
        public int UserID { get; set; }

        public int RoleID { get; set; }
    }
}

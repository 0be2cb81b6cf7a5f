/*
 * Contract for back-office users, covering password login, counting failed logins, adding a user
 * with a role, bulk edit and delete, checking duplicate user codes and paged listing. UserService
 * implements it.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Security.Model;
using MIDENIA.MetaData.Security.Report;

namespace MIDENIA.Service.Security.Services
{
    public interface IUserService : IService<User>
    {
        /// <summary>
        /// 用户名和密码正确时返回该用户，否则返回null
        /// </summary>
        User UserLogin(string userCode, string password);

        /// <summary>
        /// 登录失败次数加一，返回新的次数
        /// </summary>
        int PlusTryTime(string userCode);

        /// <summary>
        /// Resets the user's failed-login count to zero.
        /// </summary>
        void ClearTryTimes(string userCode);

        /// <summary>
        /// Loads one user by primary key.
        /// </summary>
        User GetUser(int id);

        /// <summary>
        /// 添加用户及其角色，返回写入的行数
        /// </summary>
        int Add(User user, int roleId, string createdBy, string modifiedBy);

        int ModifyUsers(List<User> users);

        int DeleteUsersByIDs(List<int> ids);

        /// <summary>
        /// True when a user with this user code already exists.
        /// </summary>
        bool CheckUserIsRepeat(string userCode);

        /// <summary>
        /// 分页查询用户；groups为"RoleID-角色ID"时只查该角色的用户
        /// </summary>
        List<UserReport> GetUserList(string where, string groups, int pageSize, int pageIndex, out int total);
    }
}

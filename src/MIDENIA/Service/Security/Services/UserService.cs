/*
 * Manages back-office users: login against an MD5 hash, a failed-login counter, and the user's
 * UserRole link kept in step on add, modify and delete. Users live in a UserRepository and links
 * in a separate UserRole repository, each saved on its own, with their row counts added together.
 * Removal always goes through DeleteUsersByIDs. GetUserList builds a condition text and pages the
 * UserReport view with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Security;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Security.Model;
using MIDENIA.MetaData.Security.Report;
using MIDENIA.Service.Security.Repositories;

namespace MIDENIA.Service.Security.Services
{
    public class UserService : Service<User>, IUserService
    {
        /// <summary>
        /// Pending UserRole changes, written only by this repository's own SaveChanges.
        /// </summary>
        private readonly Repository<UserRole> _userRoleRepository = new Repository<UserRole>();

        /// <summary>
        /// Passes a UserRepository to the base service, which then serves as Repository in every
        /// method here.
        /// </summary>
        public UserService()
            : base(new UserRepository())
        {
        }

        /// <summary>
        /// 密码以MD5保存；登录时间记入DateLogined
        /// </summary>
        public User UserLogin(string userCode, string password)
        {
            // The password is hashed as MD5 upper-case hex by FormsAuthentication and compared
            // with the stored value, so Password must be kept in that same form.
            string hash = FormsAuthentication.HashPasswordForStoringInConfigFile(password, "MD5");
            User user = Find(u => u.UserCode == userCode && u.Password == hash);
            // Only a successful login stamps DateLogined and saves; a wrong pair returns null and
            // leaves TryTimes alone, since PlusTryTime and ClearTryTimes keep the count.
            if (user != null)
            {
                user.DateLogined = DateTime.Now;
                Repository.SaveChanges();
            }
            return user;
        }

        public int PlusTryTime(string userCode)
        {
            User user = Find(u => u.UserCode == userCode);
            // An unknown user code counts as 0 attempts and nothing is saved.
            if (user == null)
            {
                return 0;
            }
            user.TryTimes++;
            // A failed attempt also overwrites DateLogined with the time of the attempt.
            user.DateLogined = DateTime.Now;
            Repository.SaveChanges();
            return user.TryTimes;
        }

        public void ClearTryTimes(string userCode)
        {
            User user = Find(u => u.UserCode == userCode);
            if (user != null)
            {
                user.TryTimes = 0;
                Repository.SaveChanges();
            }
        }
    
        public User GetUser(int id)
        {
            return Repository.Get(id);
        }

        public int Add(User user, int roleId, string createdBy, string modifiedBy)
        {
            // The user is added through the base service first, and the new link then takes
            // user.ID; the result adds both saves.
            int rows = Add(user);
            _userRoleRepository.Add(new UserRole { UserID = user.ID, RoleID = roleId });
            return rows + _userRoleRepository.SaveChanges();
        }

        /// <summary>
        /// 修改用户，用户角色随User.RoleID一起修改
        /// </summary>
        public override int Modify(User user)
        {
            // The matching link takes the new user.RoleID; a user without a link gets none
            // created, and only the user row changes.
            UserRole userRole = _userRoleRepository.Find(r => r.UserID == user.ID);
            if (userRole != null)
            {
                userRole.RoleID = user.RoleID;
            }
            Repository.Modify(user);
            // The user is saved before the link, and the two row counts are added.
            return Repository.SaveChanges() + _userRoleRepository.SaveChanges();
        }

        public override int Remove(User user)
        {
            // Removing one user goes through the bulk delete so its role links go too.
            return DeleteUsersByIDs(new List<int> { user.ID });
        }

        public int ModifyUsers(List<User> users)
        {
            // Only user rows are written; unlike Modify, role links keep their old RoleID.
            users.ForEach(Repository.Modify);
            return Repository.SaveChanges();
        }

        public int DeleteUsersByIDs(List<int> ids)
        {
            // Users and their links are queued, links are saved before users, and only the user
            // row count is returned.
            Repository.Filter(u => ids.Contains(u.ID)).ToList().ForEach(Repository.Remove);
            _userRoleRepository.Filter(r => ids.Contains(r.UserID)).ToList().ForEach(_userRoleRepository.Remove);
            _userRoleRepository.SaveChanges();
            return Repository.SaveChanges();
        }

        public bool CheckUserIsRepeat(string userCode)
        {
            return Find(u => u.UserCode == userCode) != null;
        }

        public List<UserReport> GetUserList(string where, string groups, int pageSize, int pageIndex, out int total)
        {
            var report = new Repository<UserReport>();
            // An empty where becomes "1 = 1" so the role clause below can still be joined to it
            // with AND.
            string condition = string.IsNullOrEmpty(where) ? "1 = 1" : where;
            int roleId;
            // groups "RoleID-3" gives roleId 3 because Substring(7) skips the 7-character prefix;
            // "RoleID-x" or any other text leaves the condition unchanged.
            if (!string.IsNullOrEmpty(groups) && groups.StartsWith("RoleID-") && int.TryParse(groups.Substring(7), out roleId))
            {
                // The caller's condition is put in parentheses so that an OR in it cannot bypass
                // the role test, e.g. "a OR b" becomes "(a OR b) AND RoleID = 3".
                condition = "(" + condition + ") AND RoleID = " + roleId;
            }
            return report.GetPaged(condition, "ID", pageSize, pageIndex, out total);
        }
    }
}

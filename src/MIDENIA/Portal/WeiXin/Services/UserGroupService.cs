/*
 * Manages follower groups: paged follower lists filtered by group tabs, group member counts read
 * from a view, and adding, modifying and removing groups. Removing a group first clears
 * UserGroupID on its members through a UserInfoRepository, so no follower keeps pointing at a
 * deleted group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.MetaData.WeiXin.Report;
using MIDENIA.MetaData.WeiXin.View;
using MIDENIA.Portal.WeiXin.Repositories;
using MIDENIA.Portal.WeiXin.Services.Interfaces;

namespace MIDENIA.Portal.WeiXin.Services
{
    /// <summary>
    /// 用户分组服务
    /// </summary>
    public class UserGroupService : Service<UserGroup>, IUserGroupService
    {
        /// <summary>
        /// 一页关注用户，页签"Group-分组ID"为该分组的用户，"Group-0"为未分组的用户
        /// </summary>
        public List<UserGroupReport> GetUserGroupList(string where, string groups, int pageSize, int pageIndex, out int total)
        {
            // A missing where becomes "1 = 1" so the AND clauses below always have something to
            // attach to.
            string condition = string.IsNullOrEmpty(where) ? "1 = 1" : "(" + where + ")";
            foreach (string group in (groups ?? "").Split(','))
            {
                if (group.StartsWith("Group-"))
                {
                    int id = Convert.ToInt32(group.Substring(6));
                    // Example: "Group-3" adds " AND UserGroupID = 3" and "Group-0" adds " AND
                    // UserGroupID IS NULL". A non-numeric suffix throws FormatException, and
                    // several tabs are all ANDed together.
                    condition += id == 0 ? " AND UserGroupID IS NULL" : " AND UserGroupID = " + id;
                }
            }
            return new Repository<UserGroupReport>().GetPaged(condition, "ID DESC", pageSize, pageIndex, out total);
        }

        /// <summary>
        /// 各分组及其用户数
        /// </summary>
        public List<UserGroup_UserInfo> GetUserGroupsBySql()
        {
            return new Repository<UserGroup_UserInfo>().GetAll().ToList();
        }

        public int AddUserGroup(UserGroup userGroup)
        {
            return Add(userGroup);
        }

        public int ModifyUserGroup(UserGroup userGroup)
        {
            return Modify(userGroup);
        }

        /// <summary>
        /// 删除分组，组内用户成为未分组
        /// </summary>
        public int RemoveUserGroup(List<UserGroup> userGroups)
        {
            var users = new UserInfoRepository();
            foreach (UserGroup userGroup in userGroups)
            {
                // Members of each group are detached in memory here and saved with the group
                // removals below.
                foreach (UserInfo user in users.Filter(x => x.UserGroupID == userGroup.ID))
                {
                    user.UserGroupID = null;
                }
                Repository.Remove(userGroup);
            }
            // Users are saved before groups; the return value counts only the group save.
            users.SaveChanges();
            return Repository.SaveChanges();
        }
    }
}

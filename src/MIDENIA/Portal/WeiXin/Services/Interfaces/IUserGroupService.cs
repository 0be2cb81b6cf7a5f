/*
 * Contract for follower groups: paged group reports, groups joined with their users through SQL,
 * and adding, modifying and removing a list of groups.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.MetaData.WeiXin.Report;
using MIDENIA.MetaData.WeiXin.View;

namespace MIDENIA.Portal.WeiXin.Services.Interfaces
{
    /// <summary>
    /// 用户分组服务
    /// </summary>
    public interface IUserGroupService : IService<UserGroup>
    {
        List<UserGroupReport> GetUserGroupList(string where, string groups, int pageSize, int pageIndex, out int total);

        List<UserGroup_UserInfo> GetUserGroupsBySql();

        int AddUserGroup(UserGroup userGroup);

        int ModifyUserGroup(UserGroup userGroup);

        int RemoveUserGroup(List<UserGroup> userGroups);
    }
}

/*
 * Contract for followers: adding and modifying one follower, putting followers into a group by ID,
 * and a Filter that hides the base one and returns a list.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;

namespace MIDENIA.Portal.WeiXin.Services.Interfaces
{
    /// <summary>
    /// 关注用户服务
    /// </summary>
    public interface IUserInfoService : IService<UserInfo>
    {
        int AddUserInfo(UserInfo userInfo);

        new List<UserInfo> Filter(Expression<Func<UserInfo, bool>> predicate);

        int AddWeiXinUserToUserGroup(List<int> userInfoIDs, int userGroupID);

        int ModifyUserInfo(UserInfo userInfo);
    }
}

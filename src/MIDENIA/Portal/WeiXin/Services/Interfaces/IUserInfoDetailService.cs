/*
 * Contract for follower profile details, with a batch add and a single modify.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;

namespace MIDENIA.Portal.WeiXin.Services.Interfaces
{
    /// <summary>
    /// 微信用户资料服务
    /// </summary>
    public interface IUserInfoDetailService : IService<UserInfoDetail>
    {
        int AddUserInfoDetail(List<UserInfoDetail> details);

        int ModifyUserInfoDetail(UserInfoDetail detail);
    }
}

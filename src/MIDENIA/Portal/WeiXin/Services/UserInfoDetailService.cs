/*
 * Adds and modifies follower profile rows; a batch add queues every detail, commits them with one
 * SaveChanges and returns its count.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.Portal.WeiXin.Services.Interfaces;

namespace MIDENIA.Portal.WeiXin.Services
{
    /// <summary>
    /// 微信用户资料服务
    /// </summary>
    public class UserInfoDetailService : Service<UserInfoDetail>, IUserInfoDetailService
    {
        public int AddUserInfoDetail(List<UserInfoDetail> details)
        {
            foreach (UserInfoDetail detail in details)
            {
                Repository.Add(detail);
            }
            return Repository.SaveChanges();
        }

        public int ModifyUserInfoDetail(UserInfoDetail detail)
        {
            return Modify(detail);
        }
    }
}

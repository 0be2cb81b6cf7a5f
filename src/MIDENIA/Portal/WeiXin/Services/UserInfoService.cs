/*
 * Manages followers; adding one also creates a linked customer record first, so the follower can
 * store its CustomerID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Customer.Enums;
using MIDENIA.MetaData.Customer.Model;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.Portal.WeiXin.Services.Interfaces;
using MIDENIA.Service.Customer.Repositories;

namespace MIDENIA.Portal.WeiXin.Services
{
    /// <summary>
    /// 关注用户服务
    /// </summary>
    public class UserInfoService : Service<UserInfo>, IUserInfoService
    {
        /// <summary>
        /// 添加关注用户，并把他登记为微商城(C001)的微信客户
        /// </summary>
        public int AddUserInfo(UserInfo userInfo)
        {
            var customers = new CustomerRepository();
            var customer = new Customer { Source = "C001", RoleID = (int)CustomerRole.微信客户 };
            customers.Add(customer);
            // The customer is saved on its own so its generated ID can be read and stored on the
            // follower before the follower is added.
            customers.SaveChanges();
            userInfo.CustomerID = customer.ID;
            return Add(userInfo);
        }

        /// <summary>
        /// Hides the base Filter and returns a materialized list instead of a query.
        /// </summary>
        public new List<UserInfo> Filter(Expression<Func<UserInfo, bool>> predicate)
        {
            return Repository.Filter(predicate).ToList();
        }

        /// <summary>
        /// 把用户移入分组
        /// </summary>
        public int AddWeiXinUserToUserGroup(List<int> userInfoIDs, int userGroupID)
        {
            // IDs with no matching follower are skipped; the return value is the SaveChanges
            // count.
            foreach (UserInfo userInfo in Repository.Filter(x => userInfoIDs.Contains(x.ID)))
            {
                userInfo.UserGroupID = userGroupID;
            }
            return Repository.SaveChanges();
        }

        public int ModifyUserInfo(UserInfo userInfo)
        {
            return Modify(userInfo);
        }
    }
}

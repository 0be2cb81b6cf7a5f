/*
 * Plain row for one WeChat follower. It holds their account names and OpenID, the linked shop
 * customer ID, subscription state and login count, an optional group, a draw counter with its
 * date, and audit fields.
 */
using System;

namespace MIDENIA.MetaData.WeiXin.Model
{
    /// <summary>
    /// 关注公众号的微信用户，CustomerID为其在微商城的客户
    /// </summary>
    public class UserInfo
    {
        public string WeiXinUserName { get; set; }

        public string NickName { get; set; }

        public int ID { get; set; }

        public int CustomerID { get; set; }

        public string WeiXinOpenID { get; set; }

        public string WeiXinUserPwd { get; set; }

        public bool SubscribeState { get; set; }

        public int LoginTimes { get; set; }

        /// <summary>
        /// Nullable, so null means the follower is in no group; UserGroupReport carries it the same
        /// way.
        /// </summary>
        public int? UserGroupID { get; set; }

        public int DrawTimes { get; set; }

        public DateTime DrawDate { get; set; }

        public string ModifyBy { get; set; }

        public DateTime rowCreatedDate { get; set; }

        public DateTime rowModifiedDate { get; set; }
    }
}

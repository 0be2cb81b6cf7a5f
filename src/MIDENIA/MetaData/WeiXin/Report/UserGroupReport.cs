/*
 * Flat view row joining a follower's ID, OpenID, nickname, city and subscribe time with their
 * group's ID and name, either of which can be empty.
 */
using System;

namespace MIDENIA.MetaData.WeiXin.Report
{
    /// <summary>
    /// 关注用户及其分组（报表视图），UserGroupID为空即未分组
    /// </summary>
    public class UserGroupReport
    {
        public int ID { get; set; }

        public string WeiXinOpenID { get; set; }

        public string NickName { get; set; }

        public int? UserGroupID { get; set; }

        public string GroupName { get; set; }

        public string City { get; set; }

        public DateTime SubscribeTime { get; set; }
    }
}

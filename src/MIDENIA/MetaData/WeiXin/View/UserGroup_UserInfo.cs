/*
 * View row giving a group's ID, name and last change date together with a count of its followers.
 */
using System;

namespace MIDENIA.MetaData.WeiXin.View
{
    /// <summary>
    /// 分组及其关注用户数（视图）
    /// </summary>
    public class UserGroup_UserInfo
    {
        public int ID { get; set; }

        public string GroupName { get; set; }

        public int UserCount { get; set; }

        public DateTime ModifyDate { get; set; }
    }
}

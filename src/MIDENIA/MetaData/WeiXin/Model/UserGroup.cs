/*
 * Plain row for one follower group, with a non-nullable ParentID and who last changed it and when.
 */
using System;

namespace MIDENIA.MetaData.WeiXin.Model
{
    /// <summary>
    /// 微信用户分组，ID为1的是默认分组
    /// </summary>
    public class UserGroup
    {
        public int ID { get; set; }

        public string GroupName { get; set; }

        public int ParentID { get; set; }

        public string ModifyBy { get; set; }

        public DateTime ModifyDate { get; set; }
    }
}

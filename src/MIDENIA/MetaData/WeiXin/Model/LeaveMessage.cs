/*
 * Plain row for one message from a follower, linked to UserInfo by UserInfoID; ReplyMessage rows
 * point back to it by LeaveMessageID.
 */
using System;

namespace MIDENIA.MetaData.WeiXin.Model
{
    /// <summary>
    /// 微信用户发给公众号的留言，IsDel为已删除
    /// </summary>
    public class LeaveMessage
    {
        public int ID { get; set; }

        public int UserInfoID { get; set; }

        public string Content { get; set; }

        public DateTime CreateDate { get; set; }

        public bool IsDel { get; set; }
    }
}

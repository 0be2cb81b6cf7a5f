/*
 * Flat view row joining a message's ID, owner, deletion flag, text and date with the owner's
 * nickname and OpenID. Unlike MessageManageReport, it has no reply ID.
 */
using System;

namespace MIDENIA.MetaData.WeiXin.View
{
    /// <summary>
    /// 留言和留言的微信用户（视图）
    /// </summary>
    public class LeaveMessage_UserInfoReport
    {
        public int LeaveMessageID { get; set; }

        public int UserInfoID { get; set; }

        public bool IsDel { get; set; }

        public string Content { get; set; }

        public DateTime CreateDate { get; set; }

        public string NickName { get; set; }

        public string WeiXinOpenID { get; set; }
    }
}

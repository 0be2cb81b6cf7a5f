/*
 * Flat view row joining a message with its follower's nickname and OpenID. Its ID is nullable, so
 * a message without a reply still yields a row.
 */
using System;

namespace MIDENIA.MetaData.WeiXin.Report
{
    /// <summary>
    /// 留言及其最新回复（报表视图），ID为回复的ID，未回复时为空
    /// </summary>
    public class MessageManageReport
    {
        public int? ID { get; set; }

        public int LeaveMessageID { get; set; }

        public int UserInfoID { get; set; }

        public bool LeaveMessage_IsDel { get; set; }

        public string Content { get; set; }

        public DateTime CreateDate { get; set; }

        public string NickName { get; set; }

        public string WeiXinOpenID { get; set; }
    }
}

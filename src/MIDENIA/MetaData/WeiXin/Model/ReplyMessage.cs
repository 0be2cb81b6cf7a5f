/*
 * Plain row for one reply text, tied to its LeaveMessage by LeaveMessageID and stamped with a
 * creation date.
 */
using System;

namespace MIDENIA.MetaData.WeiXin.Model
{
    /// <summary>
    /// 对留言的回复
    /// </summary>
    public class ReplyMessage
    {
        public int ID { get; set; }

        public int LeaveMessageID { get; set; }

        public string Content { get; set; }

        public DateTime CreateDate { get; set; }
    }
}

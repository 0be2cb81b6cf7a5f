/*
 * Plain row for one poster, holding a description, an image reference, and who created and last
 * changed it and when. CustomerFriends links customers to these rows by FriendsID.
 */
using System;

namespace MIDENIA.MetaData.WeiXin.Model
{
    /// <summary>
    /// 朋友圈海报
    /// </summary>
    public class FriendsCircle
    {
        public int ID { get; set; }

        public string Description { get; set; }

        public string CircleImg { get; set; }

        public string CreateUser { get; set; }

        public string ModifyUser { get; set; }

        public DateTime CreateDate { get; set; }

        public DateTime ModifyDate { get; set; }
    }
}

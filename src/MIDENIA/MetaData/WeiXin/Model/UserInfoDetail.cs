/*
 * Plain row for one follower's WeChat profile. It holds the OpenID and nickname, sex and subscribe
 * as integers, the subscription time, city, province, country, language and avatar URL.
 */
using System;

namespace MIDENIA.MetaData.WeiXin.Model
{
    /// <summary>
    /// 微信用户的资料（取自微信的用户信息接口）
    /// </summary>
    public class UserInfoDetail
    {
        public int ID { get; set; }

        public string OpenID { get; set; }

        public string NickName { get; set; }

        public int Sex { get; set; }

        public int Subscribe { get; set; }

        public DateTime SubscribeTime { get; set; }

        public string City { get; set; }

        public string Province { get; set; }

        public string Country { get; set; }

        public string Language { get; set; }

        public string HeadImgUrl { get; set; }
    }
}

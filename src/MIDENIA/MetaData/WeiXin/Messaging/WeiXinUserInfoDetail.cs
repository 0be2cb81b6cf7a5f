/*
 * Lower-case names let a case-sensitive deserializer bind response keys of the same spelling;
 * subscribe and sex are ints and subscribe_time is a long for the caller to convert.
 */
namespace MIDENIA.MetaData.WeiXin.Messaging
{
    /// <summary>
    /// 微信用户信息接口(cgi-bin/user/info)的回答
    /// </summary>
    public class WeiXinUserInfoDetail
    {
        public int subscribe { get; set; }

        public string openid { get; set; }

        public string nickname { get; set; }

        public int sex { get; set; }

        public string language { get; set; }

        public string city { get; set; }

        public string province { get; set; }

        public string country { get; set; }

        public string headimgurl { get; set; }

        public long subscribe_time { get; set; }
    }
}

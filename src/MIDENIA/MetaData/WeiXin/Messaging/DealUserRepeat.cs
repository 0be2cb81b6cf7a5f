/*
 * Holds one OpenID and request time with no logic; comparing times is left to the caller.
 */
using System;

namespace MIDENIA.MetaData.WeiXin.Messaging
{
    /// <summary>
    /// 会话中最近一次请求的关注用户和时间，用于识别重复请求
    /// </summary>
    public class DealUserRepeat
    {
        public string OpenID { get; set; }

        public DateTime lastRequestTime { get; set; }
    }
}

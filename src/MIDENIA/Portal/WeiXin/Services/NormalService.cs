/*
 * Wraps common WeiXin API calls on one shared WeiXinApiClient: fetching an access_token from the
 * stored app credentials and reading a follower's profile. It also has small helpers for Unix
 * times and signature strings. WeiXin refusals come back in-band: an errcode string in place of
 * the token, or null with the errcode in a ref parameter.
 */
using System;
using LitJson;
using MIDENIA.MetaData.WeiXin.Messaging;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.Portal.WeiXin.Services.Interfaces;
using MIDENIA.Portal.WeiXin.WeiXinCommon;

namespace MIDENIA.Portal.WeiXin.Services
{
    /// <summary>
    /// 微信公众平台接口的常用调用：access_token和关注用户的信息
    /// </summary>
    public class NormalService : INormalService
    {
        /// <summary>
        /// One client is shared by all calls on this instance.
        /// </summary>
        private readonly WeiXinApiClient _client = new WeiXinApiClient();

        /// <summary>
        /// 以授权保存的AppID和AppSecret获取access_token
        /// </summary>
        public string GetAccessToken()
        {
            Warranty warranty = new WarrantyService().Find(x => true);
            // Uses whichever Warranty row Find returns; with no row the token is an empty string
            // and no request is made.
            return warranty == null ? "" : GetAccessToken(warranty.AppID, warranty.AppSecret);
        }

        /// <summary>
        /// 获取access_token，微信拒绝时返回其错误码
        /// </summary>
        public string GetAccessToken(string appID, string appSecret)
        {
            JsonData json = _client.Call("https://api.weixin.qq.com/cgi-bin/token?grant_type=client_credential&appid="
                + Uri.EscapeDataString(appID ?? "") + "&secret=" + Uri.EscapeDataString(appSecret ?? ""), "GET", null);
            // On refusal the errcode is returned as text, for example "40013", in place of a
            // token, so both cases are plain strings. WeiXinCommon.GetErrorMesgByCode can turn
            // such a code into a message.
            return json.ContainsKey("access_token") ? (string)json["access_token"] : json["errcode"].ToString();
        }

        public JsonData GetWeiXinHttpsResposeJsonData(string url, string method)
        {
            return _client.Call(url, method, null);
        }

        /// <summary>
        /// 关注用户的基本信息，微信拒绝时返回null并把错误码放入errcode
        /// </summary>
        public WeiXinUserInfoDetail GetWeiXinUserBaseInfo(string accessToken, string openID, ref string errcode)
        {
            JsonData json = _client.Call("https://api.weixin.qq.com/cgi-bin/user/info?access_token=" + accessToken
                + "&openid=" + Uri.EscapeDataString(openID ?? "") + "&lang=zh_CN", "GET", null);
            // Any errcode in the answer means failure; otherwise the profile is built by mapping
            // the JSON text onto WeiXinUserInfoDetail.
            if (json.ContainsKey("errcode"))
            {
                errcode = json["errcode"].ToString();
                return null;
            }
            return JsonMapper.ToObject<WeiXinUserInfoDetail>(json.ToJson());
        }

        public DateTime ConvertUnixTimeToDateTime(long time)
        {
            // Seconds are added to the UTC epoch and the result is shifted to server local time;
            // 3600 gives one hour past the epoch in local time.
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(time).ToLocalTime();
        }

        /// <summary>
        /// 是否为公众号的关注用户
        /// </summary>
        public bool WeiXinUserValidate(string openID)
        {
            string errcode = "";
            // Returns true only when the profile call returns no errcode; with no Warranty row an
            // empty token is sent.
            return GetWeiXinUserBaseInfo(GetAccessToken(), openID, ref errcode) != null;
        }

        /// <summary>
        /// 按字典序排好后连成一串（微信签名的原文）
        /// </summary>
        public string BubbleString(string[] values)
        {
            // The array is cloned so the caller's order is untouched. The ordinal sort puts "B"
            // before "a", and {"b","a","c"} joins to "abc".
            string[] sorted = (string[])values.Clone();
            Array.Sort(sorted, StringComparer.Ordinal);
            return string.Concat(sorted);
        }
    }
}

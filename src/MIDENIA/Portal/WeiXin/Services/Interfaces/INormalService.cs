/*
 * Contract for common WeChat platform calls: access tokens, HTTPS calls returning JSON, a
 * follower's profile with the error code passed back by ref, Unix time conversion and OpenID
 * checks.
 */
using System;
using LitJson;
using MIDENIA.MetaData.WeiXin.Messaging;

namespace MIDENIA.Portal.WeiXin.Services.Interfaces
{
    /// <summary>
    /// 微信公众平台接口的常用调用
    /// </summary>
    public interface INormalService
    {
        string GetAccessToken();

        string GetAccessToken(string appID, string appSecret);

        JsonData GetWeiXinHttpsResposeJsonData(string url, string method);

        WeiXinUserInfoDetail GetWeiXinUserBaseInfo(string accessToken, string openID, ref string errcode);

        DateTime ConvertUnixTimeToDateTime(long time);

        bool WeiXinUserValidate(string openID);

        string BubbleString(string[] values);
    }
}

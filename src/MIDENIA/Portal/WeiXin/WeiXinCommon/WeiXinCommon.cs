/*
 * Translates known WeiXin error codes into display messages from a fixed table.
 */
using System.Collections.Generic;

namespace MIDENIA.Portal.WeiXin.WeiXinCommon
{
    /// <summary>
    /// 微信接口的公共处理
    /// </summary>
    public class WeiXinCommon
    {
        private static readonly Dictionary<string, string> Messages = new Dictionary<string, string>
        {
            { "-1", "系统繁忙，请稍候再试" },
            { "40001", "获取access_token时AppSecret错误，或者access_token无效" },
            { "40002", "不合法的凭证类型" },
            { "40003", "不合法的OpenID" },
            { "40013", "不合法的AppID" },
            { "40016", "不合法的按钮个数" },
            { "42001", "access_token超时" },
            { "44004", "文本消息内容为空" },
            { "48001", "api功能未授权" }
        };

        /// <summary>
        /// 微信错误码的说明，不是错误码时原样返回
        /// </summary>
        public string GetErrorMesgByCode(string code)
        {
            string message;
            // Unknown codes come back unchanged and null returns null; "42001" gives the timeout
            // message while "0" stays "0".
            return code != null && Messages.TryGetValue(code, out message) ? message : code;
        }
    }
}

/*
 * Wraps an Ajax reply's content string. Unauthorized is a shared reply whose content is the word
 * Unauthorized.
 */
using V5ESB.Utilities;

namespace MIDENIA.Framework.MetaData.Messaging
{
    /// <summary>
    /// Ajax请求的返回内容
    /// </summary>
    public class JsonResponse
    {
        /// <summary>
        /// 未登录或无权限时的返回
        /// </summary>
        public static readonly JsonResponse Unauthorized = new JsonResponse { Content = "Unauthorized" };

        public string Content { get; set; }

        public string ToJson()
        {
            return AppHelper.JsonSerializer(this);
        }
    }
}

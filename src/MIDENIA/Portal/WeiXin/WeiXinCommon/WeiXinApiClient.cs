/*
 * Sends a request to the WeiXin API through a configurable base address and parses the answer as
 * JSON.
 */
using System.Configuration;
using System.Net;
using System.Text;
using LitJson;

namespace MIDENIA.Portal.WeiXin.WeiXinCommon
{
    /// <summary>
    /// 微信公众平台接口的客户端：地址中的https://api.weixin.qq.com/换为appSettings的WeiXinApiUrl，
    /// 回答为JSON，微信拒绝时带errcode和errmsg
    /// </summary>
    public class WeiXinApiClient
    {
        private const string Host = "https://api.weixin.qq.com/";

        /// <summary>
        /// 以GET或POST调用接口，body为POST的JSON
        /// </summary>
        public JsonData Call(string url, string method, string body)
        {
            // The fixed host prefix is swapped for the WeiXinApiUrl setting, with trailing slashes
            // trimmed and one slash added back. The setting must exist, or TrimEnd throws on null.
            url = ConfigurationManager.AppSettings["WeiXinApiUrl"].TrimEnd('/') + "/" + url.Replace(Host, "");
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                // GET downloads the answer; any other method uploads body, with null sent as an
                // empty string.
                string answer = method == "GET" ? client.DownloadString(url) : client.UploadString(url, method, body ?? "");
                return JsonMapper.ToObject(answer);
            }
        }
    }
}

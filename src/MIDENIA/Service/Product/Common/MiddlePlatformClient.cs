/*
 * Sends a form POST to the middle-platform server at "base URL/method" and returns the parsed JSON
 * reply. A reply that has an "error" member becomes a BizException with that text.
 */
using System.Collections.Specialized;
using System.Configuration;
using System.Net;
using System.Text;
using MIDENIA.Framework.MetaData.Messaging;
using Newtonsoft.Json.Linq;

namespace MIDENIA.Service.Product.Common
{
    /// <summary>
    /// 中台服务器的客户端：淘宝店铺的商品发布、上下架、改价、改标题、删除以及商品和订单下载都由中台服务器
    /// 代为调用淘宝完成。地址为appSettings的MiddlePlatformUrl，调用以表单POST到"地址/方法"，回答为JSON；
    /// 中台拒绝时回答{"error":"原因"}，这里抛出BizException
    /// </summary>
    public class MiddlePlatformClient
    {
        public JObject Call(string method, NameValueCollection values)
        {
            string url = ConfigurationManager.AppSettings["MiddlePlatformUrl"];
            if (string.IsNullOrEmpty(url))
            {
                throw new BizException("未设置中台服务器地址MiddlePlatformUrl");
            }
            using (var client = new WebClient())
            {
                // Any trailing slash is trimmed from the configured URL before the method is
                // appended, so bases written with or without a final "/" both post to
                // base/item/add.
                byte[] answer = client.UploadValues(url.TrimEnd('/') + "/" + method, values);
                JObject result = JObject.Parse(Encoding.UTF8.GetString(answer));
                if (result["error"] != null)
                {
                    throw new BizException((string)result["error"]);
                }
                return result;
            }
        }
    }
}

/*
 * Plain row holding the developer credentials, server token and access token for a WeChat public
 * account, with its account number and a QR code image reference.
 */
namespace MIDENIA.MetaData.WeiXin.Model
{
    /// <summary>
    /// 公众号授权：开发者凭据、服务器令牌和公众号
    /// </summary>
    public class Warranty
    {
        public int ID { get; set; }

        public string AppID { get; set; }

        public string AppSecret { get; set; }

        public string Token { get; set; }

        public string AccessToken { get; set; }

        public string publicNumber { get; set; }

        /// <summary>
        /// 公众号的二维码图片
        /// </summary>
        public string PublicImgUrl { get; set; }
    }
}

/*
 * Encrypts text with DES under a fixed key and returns the result as Base64.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace MIDENIA.Portal.WeiXin.WeiXinCommon
{
    /// <summary>
    /// 加密处理
    /// </summary>
    public class SecurityDeal
    {
        private static readonly byte[] Key = Encoding.ASCII.GetBytes("MdnWxKey");

        /// <summary>
        /// DES加密，结果为Base64
        /// </summary>
        public string DESEncryptMethod(string text)
        {
            using (var des = new DESCryptoServiceProvider { Key = Key, IV = Key })
            using (ICryptoTransform encryptor = des.CreateEncryptor())
            {
                // Null becomes "" and the text is UTF-8 encoded. With the default PKCS7 padding, n
                // bytes grow to the next multiple of 8 above n, so "" gives 8 bytes and 12 Base64
                // characters.
                byte[] data = Encoding.UTF8.GetBytes(text ?? "");
                return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }
    }
}

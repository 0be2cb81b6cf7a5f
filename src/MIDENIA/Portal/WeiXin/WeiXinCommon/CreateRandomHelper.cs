/*
 * Builds random strings made either of decimal digits or of hex characters taken from a new GUID.
 */
using System;
using System.Text;
using MIDENIA.Framework.Web.Enum;

namespace MIDENIA.Portal.WeiXin.WeiXinCommon
{
    /// <summary>
    /// 随机串生成器
    /// </summary>
    public class CreateRandomHelper
    {
        private readonly Random _random = new Random();

        /// <summary>
        /// length位的数字串，或GUID的前length位
        /// </summary>
        public string GetRandomStr(int length, CreateRandomStrEnum type)
        {
            if (type == CreateRandomStrEnum.GUIDEnum)
            {
                // Format "N" gives 32 hex digits without hyphens, so a length above 32 throws
                // ArgumentOutOfRangeException.
                return Guid.NewGuid().ToString("N").Substring(0, length);
            }
            var result = new StringBuilder();
            for (int i = 0; i < length; i++)
            {
                // Each step appends one digit from 0 to 9; length 4 might give "0372", and length
                // 0 gives an empty string.
                result.Append(_random.Next(10));
            }
            return result.ToString();
        }
    }
}

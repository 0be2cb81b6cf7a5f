using System;

namespace MIDENIA.MetaData.Market.Model
{
    /// <summary>
    /// 已授权的淘宝店铺：Account为店铺昵称，Session为授权码，授权自CreateData起ExpiresIn秒内有效
    /// </summary>
    public class Shop
    {
        public string ChannelCode { get; set; }

        public string Title { get; set; }

        public string Account { get; set; }

        public string Session { get; set; }

        public long ExpiresIn { get; set; }

        public DateTime? CreateData { get; set; }
    }
}

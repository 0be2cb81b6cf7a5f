/*
 * Stores one authorized shop's credentials, token lifetimes and sender address as settable
 * properties with no logic of its own.
 */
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

        /// <summary>
        /// A count of seconds, not a date: the end of the grant is CreateData plus ExpiresIn, e.g.
        /// 10:00:00 with 3600 gives 11:00:00; with CreateData null no end can be worked out.
        /// </summary>
        public long ExpiresIn { get; set; }

        /// <summary>
        /// Nullable, so readers must handle a shop with no recorded grant time before adding
        /// ExpiresIn to it.
        /// </summary>
        public DateTime? CreateData { get; set; }

        public int ID { get; set; }

        /// <summary>
        /// 淘宝用户ID(taobao_user_id)
        /// </summary>
        public string ShopID { get; set; }

        public long AppKey { get; set; }

        public string AppSecret { get; set; }

        public string Refresh_Token { get; set; }

        /// <summary>
        /// 各类权限(r1/r2/w1/w2)和刷新令牌(re)的有效秒数
        /// </summary>
        public long? R1_Expires_in { get; set; }

        /// <summary>
        /// Like the other nullable lifetimes, null means the value was not supplied, which is not
        /// the same as 0 seconds.
        /// </summary>
        public long? R2_Expires_in { get; set; }

        public long? Re_Expires_in { get; set; }

        public long? W1_Expires_in { get; set; }

        public long? W2_Expires_in { get; set; }

        public string AreaInfo { get; set; }

        public string Address { get; set; }

        public string ZipCode { get; set; }

        public string Sender { get; set; }

        public string MobilePhone { get; set; }

        public string TelPhone { get; set; }

        public string ShopUrl { get; set; }

        /// <summary>
        /// 已删除；再次授权时恢复
        /// </summary>
        public bool IsDel { get; set; }
    }
}

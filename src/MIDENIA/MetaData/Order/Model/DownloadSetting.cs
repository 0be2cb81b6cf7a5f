/*
 * Settings record per channel with no behaviour of its own.
 */
namespace MIDENIA.MetaData.Order.Model
{
    /// <summary>
    /// 淘宝店铺（渠道ChannelCode）的订单下载设置：IsAuto为自动下载，Interval为自动下载的间隔分钟数
    /// </summary>
    public class DownloadSetting
    {
        public int ID { get; set; }

        public string ChannelCode { get; set; }

        public bool IsAuto { get; set; }

        /// <summary>
        /// Read together with IsAuto; no minimum is enforced here, so 0 or negative values pass.
        /// </summary>
        public int Interval { get; set; }
    }
}

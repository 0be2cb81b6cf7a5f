/*
 * Progress result of OrderService.GetTaobaoDownloadStatus, summed over all download tasks.
 */
namespace MIDENIA.Service.Order.Messaging
{
    /// <summary>
    /// 淘宝订单下载的进度：SuccessCount为已下载的订单数，Finished为全部下载完
    /// </summary>
    public class OrderDownloadStatus
    {
        public int SuccessCount { get; set; }

        public bool Finished { get; set; }
    }
}

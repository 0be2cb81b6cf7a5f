/*
 * Progress snapshot with no logic; Finished is false and both counts are 0 until set.
 */
namespace MIDENIA.MetaData.Product.Messaging
{
    /// <summary>
    /// 淘宝商品下载的进度：已导入和失败的商品数，Finished表示下载已结束
    /// </summary>
    public class ImportResult
    {
        public int SuccessCount { get; set; }

        public int FailCount { get; set; }

        public bool Finished { get; set; }
    }
}

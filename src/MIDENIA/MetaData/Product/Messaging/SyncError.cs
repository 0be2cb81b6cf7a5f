/*
 * Top-level sync failure holding its nested reasons.
 */
using System.Collections.Generic;

namespace MIDENIA.MetaData.Product.Messaging
{
    /// <summary>
    /// 渠道同步失败：Message说明哪个商品在哪个渠道失败，SubSyncErrors为渠道拒绝的原因
    /// </summary>
    public class SyncError
    {
        public SyncError()
        {
            // Created empty so callers can Add reasons at once without a null check.
            SubSyncErrors = new List<SubSyncError>();
        }

        public string Message { get; set; }

        public List<SubSyncError> SubSyncErrors { get; set; }
    }
}

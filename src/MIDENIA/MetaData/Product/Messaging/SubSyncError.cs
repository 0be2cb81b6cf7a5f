/*
 * One reason string nested inside a SyncError's SubSyncErrors list.
 */
namespace MIDENIA.MetaData.Product.Messaging
{
    public class SubSyncError
    {
        public string Message { get; set; }
    }
}

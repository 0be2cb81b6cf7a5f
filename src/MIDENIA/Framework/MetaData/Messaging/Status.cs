/*
 * Service error codes; zero, named Success, means the call succeeded.
 */
namespace MIDENIA.Framework.MetaData.Messaging
{
    /// <summary>
    /// 服务返回的ErrorCode：Success为成功
    /// </summary>
    public enum Status
    {
        Success = 0
    }
}

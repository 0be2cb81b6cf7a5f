/*
 * Exception carrying the message for a broken business rule, with no extra data.
 */
using System;

namespace MIDENIA.Framework.MetaData.Messaging
{
    /// <summary>
    /// 业务规则不满足时抛出的异常
    /// </summary>
    public class BizException : Exception
    {
        public BizException(string message)
            : base(message)
        {
        }
    }
}

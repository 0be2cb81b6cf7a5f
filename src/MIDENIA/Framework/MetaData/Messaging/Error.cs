/*
 * Ajax result holding a code and a message. Empty is the shared success value with code "0", and
 * ToJson serializes the object through AppHelper.
 */
using V5ESB.Utilities;

namespace MIDENIA.Framework.MetaData.Messaging
{
    /// <summary>
    /// Ajax操作结果：Code为"0"表示成功，否则Message为错误信息
    /// </summary>
    public class Error
    {
        public static readonly Error Empty = new Error("0", string.Empty);

        public Error(string code, string message)
        {
            Code = code;
            Message = message;
        }

        /// <summary>
        /// Stores an integer code as its decimal text, so 0 becomes "0".
        /// </summary>
        public Error(int code, string message)
            : this(code.ToString(), message)
        {
        }

        public string Code { get; set; }

        public string Message { get; set; }

        public string ToJson()
        {
            return AppHelper.JsonSerializer(this);
        }
    }
}

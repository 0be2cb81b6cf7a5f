/*
 * The result of a withdrawal operation: an integer ErrorCode plus message text, with no other
 * payload.
 */
namespace MIDENIA.MetaData.Custom
{
    /// <summary>
    /// 提现处理结果：ErrorCode不为Status.Success时ErrorMessage为原因
    /// </summary>
    public class CustomerCashFlowResponse
    {
        public int ErrorCode { get; set; }

        public string ErrorMessage { get; set; }
    }
}

/*
 * A link row pairing a customer ID with a channel code string; it has no ID of its own.
 */
namespace MIDENIA.MetaData.Customer.Model
{
    /// <summary>
    /// 分销会员经营的渠道（其微店，Opened.TypeID为2）
    /// </summary>
    public class CustomerByProductLine
    {
        public int CustomerID { get; set; }

        public string ChannelCode { get; set; }
    }
}

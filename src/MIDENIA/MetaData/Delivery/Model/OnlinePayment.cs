/*
 * A lookup row for an online payment method: numeric ID, Code string and display Name.
 */
namespace MIDENIA.MetaData.Delivery.Model
{
    /// <summary>
    /// 在线支付方式
    /// </summary>
    public class OnlinePayment
    {
        public int ID { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }
    }
}

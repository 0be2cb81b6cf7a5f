/*
 * The display shape of a DeliveryFee row plus TemplateName. It drops the audit fields and
 * ServiceType, and the fee fields stay strings, so formatting is left to the page.
 */
namespace MIDENIA.MetaData.Delivery.Messaging
{
    /// <summary>
    /// 页面显示的运费：运费及其模版名称
    /// </summary>
    public class ToDeliveryFee
    {
        public int ID { get; set; }

        public int DeliveryTemplateID { get; set; }

        public string TemplateName { get; set; }

        public string Destination { get; set; }

        public string Area { get; set; }

        public string StartStandard { get; set; }

        public string StartFee { get; set; }

        public string AddStandard { get; set; }

        public string AddFee { get; set; }
    }
}

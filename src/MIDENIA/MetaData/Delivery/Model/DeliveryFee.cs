namespace MIDENIA.MetaData.Delivery.Model
{
    /// <summary>
    /// 运费模版中一组目的地的运费：Destination为逗号分隔的地区ID
    /// </summary>
    public class DeliveryFee
    {
        public int ID { get; set; }

        public int DeliveryTemplateID { get; set; }

        public string ServiceType { get; set; }

        public string Destination { get; set; }

        public string StartStandard { get; set; }

        public string StartFee { get; set; }

        public string AddStandard { get; set; }

        public string AddFee { get; set; }
    }
}

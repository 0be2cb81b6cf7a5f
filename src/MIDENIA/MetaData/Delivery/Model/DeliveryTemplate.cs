namespace MIDENIA.MetaData.Delivery.Model
{
    /// <summary>
    /// 运费模版
    /// </summary>
    public class DeliveryTemplate
    {
        public int ID { get; set; }

        public string Name { get; set; }
    }
}

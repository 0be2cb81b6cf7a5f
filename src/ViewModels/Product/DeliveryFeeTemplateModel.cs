namespace MIDENIA.App.BMC.UI.ViewModels.Product
{
    /// <summary>
    /// Delivery fee row. The standards and fees are strings, so any numeric parsing and format
    /// checks happen outside this class.
    /// </summary>
    public class DeliveryFeeTemplateModel
    {
        public long ID { get; set; }
        /// <summary>
        /// TemplateID groups rows under one template. ID identifies the row itself.
        /// </summary>
        public long TemplateID { get; set; }
        /// <summary>
        /// 物流类型
        /// </summary>
        public string ServiceType { get; set; }

        /// <summary>
        /// 目的地
        /// </summary>
        public string Destination { get; set; }

        /// <summary>
        /// 目的地名称
        /// </summary>
        public string DestinationName { get; set; }

        /// <summary>
        /// 启用标准(公斤)
        /// </summary>
        public string StartStandard { get; set; }

        /// <summary>
        /// 起送费用(公斤内)
        /// </summary>
        public string StartFee { get; set; }

        /// <summary>
        /// 增加标准(公斤)
        /// </summary>
        public string AddStandard { get; set; }

        /// <summary>
        /// 增加费用(每增加公斤)
        /// </summary>
        public string AddFee { get; set; }
    }

}

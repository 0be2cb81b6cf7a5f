/*
 * A waybill print template. Its TemplateElement rows, linked by TemplateID, say where each element
 * prints. Length holds the image width and Width the height, so a 230 by 127 image stores Length
 * 230 and Width 127.
 */
namespace MIDENIA.MetaData.Delivery.Model
{
    /// <summary>
    /// 快递单打印模板，每个快递公司一个；TemplateType为"S"是系统模板，"C"是自定义模板。
    /// Length是面单图片的宽，Width是图片的高。
    /// </summary>
    public class Template
    {
        public int ID { get; set; }

        public string TemplateName { get; set; }

        public string TemplateType { get; set; }

        public int ExpressID { get; set; }

        public string ExpressName { get; set; }

        public string ImageUrl { get; set; }

        public decimal Length { get; set; }

        public decimal Width { get; set; }

        public string CreatedBy { get; set; }

        public string ModifiedBy { get; set; }
    }
}

/*
 * Places one Element on one print Template. OffSetX and OffSetY are decimals, so positions can be
 * fractional.
 */
namespace MIDENIA.MetaData.Delivery.Model
{
    /// <summary>
    /// 模板上一个打印元素的位置
    /// </summary>
    public class TemplateElement
    {
        public int ID { get; set; }

        public int TemplateID { get; set; }

        public int ElementID { get; set; }

        public decimal OffSetX { get; set; }

        public decimal OffSetY { get; set; }
    }
}

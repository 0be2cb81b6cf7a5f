/*
 * A printable field name, placed on print templates through TemplateElement.ElementID.
 */
namespace MIDENIA.MetaData.Delivery.Model
{
    /// <summary>
    /// 打印元素（订单编号、收件人等）
    /// </summary>
    public class Element
    {
        public int ID { get; set; }

        public string ElementName { get; set; }
    }
}

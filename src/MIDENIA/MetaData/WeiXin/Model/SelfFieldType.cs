/*
 * Lookup row pairing a form-type key with its display value; SelfFieldName carries the same pair.
 */
namespace MIDENIA.MetaData.WeiXin.Model
{
    /// <summary>
    /// 自定义字段的表单类型
    /// </summary>
    public class SelfFieldType
    {
        public int ID { get; set; }

        public string FieldTypeKey { get; set; }

        public string FieldTypeValue { get; set; }
    }
}

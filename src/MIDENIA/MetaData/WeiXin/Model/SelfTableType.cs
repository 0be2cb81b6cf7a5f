/*
 * Lookup row whose TableType holds an enum's number as a string.
 */
namespace MIDENIA.MetaData.WeiXin.Model
{
    /// <summary>
    /// 带自定义字段的表类型，TableType为枚举TableType的数值
    /// </summary>
    public class SelfTableType
    {
        public int ID { get; set; }

        public string TableType { get; set; }
    }
}

/*
 * Table kinds that own custom fields; CustomerCard is stored as 1.
 */
namespace MIDENIA.Framework.Web.Enum
{
    /// <summary>
    /// 自定义字段所属的表类型：SelfTableType.TableType存其数值
    /// </summary>
    public enum TableType
    {
        CustomerCard = 1
    }
}

/*
 * Marks which properties become Excel columns and names each column's header, or names the
 * worksheet when placed on a class.
 */
using System;

namespace MIDENIA.Excel.Columns
{
    /// <summary>
    /// 导出到Excel的列（属性）的标题，或工作表（类）的名称；没有此标记的属性不导出
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public class ExcelColumnAttribute : Attribute
    {
        public ExcelColumnAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}

/*
 * One row for each pair of category and property. The boolean flags describe how that property is
 * used within that category, so the same property can behave differently in another category.
 * ChildTemplate is a free-text string attached to the pair.
 */
namespace MIDENIA.MetaData.Category.Model
{
    /// <summary>
    /// 类目的属性及其在该类目中的用法
    /// </summary>
    public class CategoryByProperty
    {
        public long CategoryID { get; set; }

        public long PropertyID { get; set; }

        public bool IsKeyProp { get; set; }

        public bool IsSaleProp { get; set; }

        public bool IsInputProp { get; set; }

        public bool IsEnumProp { get; set; }

        public bool IsColorProp { get; set; }

        public bool IsItemProp { get; set; }

        public bool IsMust { get; set; }

        public bool IsMulti { get; set; }

        /// <summary>
        /// 子属性导入模板
        /// </summary>
        public string ChildTemplate { get; set; }
    }
}

/*
 * Link row with no ID of its own. It holds a category ID and property ID pair, plus five flags for
 * how that property behaves in that category.
 */
namespace MIDENIA.MetaData.WeiXin.Model
{
    /// <summary>
    /// 微生活类目与属性的关联，以及该属性在此类目下是否必填、多选、商品属性、用户输入、枚举
    /// </summary>
    public class WXLifeCatByProperty
    {
        public int CategoryID { get; set; }

        public int PropertyID { get; set; }

        public bool IsMust { get; set; }

        public bool IsMulti { get; set; }

        public bool IsItemProp { get; set; }

        public bool IsInput { get; set; }

        public bool IsEnum { get; set; }
    }
}

/*
 * A property value scoped to one category through CategoryID and PropertyID, so one property's
 * list of values can differ between categories.
 */
namespace MIDENIA.MetaData.Category.Model
{
    /// <summary>
    /// 类目中属性的值，ParentVID为上级属性值ID（子属性值）
    /// </summary>
    public class PropertyValue
    {
        public long ID { get; set; }

        public long CategoryID { get; set; }

        public long PropertyID { get; set; }

        public string Name { get; set; }

        public bool IsParent { get; set; }

        public long ParentVID { get; set; }
    }
}

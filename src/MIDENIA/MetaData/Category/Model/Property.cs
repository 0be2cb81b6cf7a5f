/*
 * A property record; ParentID and ParentVID together tie a child property to one value of its
 * parent property.
 */
namespace MIDENIA.MetaData.Category.Model
{
    /// <summary>
    /// 属性：子属性的ParentID为父属性ID，ParentVID为父属性值ID
    /// </summary>
    public class Property
    {
        public long ID { get; set; }

        public string Name { get; set; }

        public long ParentID { get; set; }

        public long ParentVID { get; set; }
    }
}

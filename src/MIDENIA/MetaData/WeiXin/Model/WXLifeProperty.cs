/*
 * Plain row for one property, with a parent ID, a sort position and a unit text.
 */
namespace MIDENIA.MetaData.WeiXin.Model
{
    /// <summary>
    /// 微生活类目属性
    /// </summary>
    public class WXLifeProperty
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public int ParentID { get; set; }

        public int SortOrder { get; set; }

        public string Unit { get; set; }
    }
}

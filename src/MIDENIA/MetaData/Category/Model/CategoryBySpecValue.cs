/*
 * A three-way link row: one spec value allowed for a given spec inside a given category.
 */
namespace MIDENIA.MetaData.Category.Model
{
    /// <summary>
    /// 类目中销售规格可用的规格值
    /// </summary>
    public class CategoryBySpecValue
    {
        public long CategoryID { get; set; }

        public long SpecID { get; set; }

        public long SpecValueID { get; set; }
    }
}

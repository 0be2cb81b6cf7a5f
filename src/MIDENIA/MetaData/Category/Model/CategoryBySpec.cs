/*
 * A link row that joins one category to one sales spec, identified by CategoryID and SpecID.
 */
namespace MIDENIA.MetaData.Category.Model
{
    /// <summary>
    /// 类目的销售规格，IsAllowAlias表示规格值可以改名
    /// </summary>
    public class CategoryBySpec
    {
        public long CategoryID { get; set; }

        public long SpecID { get; set; }

        public bool IsAllowAlias { get; set; }
    }
}

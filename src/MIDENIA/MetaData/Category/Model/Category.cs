/*
 * A plain category record; categories form a tree by pointing ParentID at another record's ID.
 */
namespace MIDENIA.MetaData.Category.Model
{
    /// <summary>
    /// 淘宝类目，ID为淘宝类目ID(cid)，ParentID为0的是一级类目
    /// </summary>
    public class Category
    {
        public long ID { get; set; }

        public long ParentID { get; set; }

        public string Name { get; set; }

        public bool IsParent { get; set; }
    }
}

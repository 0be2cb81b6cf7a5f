/*
 * A sales spec definition; categories refer to it by ID through CategoryBySpec rows.
 */
namespace MIDENIA.MetaData.Category.Model
{
    /// <summary>
    /// 销售规格
    /// </summary>
    public class Spec
    {
        public long ID { get; set; }

        public string Name { get; set; }

        public bool IsMulti { get; set; }

        public bool IsMust { get; set; }
    }
}

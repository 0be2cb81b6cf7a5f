/*
 * A link row placing a product in a system group. It carries no ID of its own, only SysGroupID and
 * ProductID.
 */
namespace MIDENIA.MetaData.DRP.Model
{
    /// <summary>
    /// 单品分组中的商品，Value为商品在分组中的值（排序）
    /// </summary>
    public class ItemGroup
    {
        public int SysGroupID { get; set; }

        public int ProductID { get; set; }

        public int Value { get; set; }

        public string CreatedBy { get; set; }

        public string ModifiedBy { get; set; }
    }
}

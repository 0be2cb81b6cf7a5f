/*
 * Core product record, referred to by ProductID from details, channel rows and category links.
 */
namespace MIDENIA.MetaData.Product.Model
{
    /// <summary>
    /// 商品：Status为1表示在某个渠道出售中；Sort越大越靠前；IsBold表示新建或修改后尚未查看
    /// </summary>
    public class Product
    {
        public int ID { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// 商家外部编码
        /// </summary>
        public string OuterCode { get; set; }

        /// <summary>
        /// 淘宝类目ID
        /// </summary>
        public long TBCID { get; set; }

        /// <summary>
        /// 淘宝商品ID(num_iid)
        /// </summary>
        public long TBPID { get; set; }

        public int ProductLineID { get; set; }

        public int Status { get; set; }

        /// <summary>
        /// A byte, so tag values are limited to 0 to 255, unlike Order.TagID which is an int.
        /// </summary>
        public byte TagID { get; set; }

        /// <summary>
        /// 是否启用规格（否则为统一价）
        /// </summary>
        public bool IsSpecificationEnabled { get; set; }

        public int Stock { get; set; }

        public decimal SalesPrice { get; set; }

        /// <summary>
        /// Larger values list first, so to move a product to the top give it a Sort above the
        /// current highest.
        /// </summary>
        public int Sort { get; set; }

        public bool IsBold { get; set; }

        public bool IsDel { get; set; }

        /// <summary>
        /// 主图路径
        /// </summary>
        public string DefaultImageData { get; set; }
    }
}

/*
 * List row; Channels is one comma-separated string, so split it on commas to test membership, e.g.
 * "A,B" gives two codes.
 */
namespace MIDENIA.MetaData.Product.View
{
    /// <summary>
    /// 商品列表报表（未删除的商品），Channels为出售中的渠道代码，以逗号分隔
    /// </summary>
    public class ProductViewReport
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public string OuterCode { get; set; }

        public decimal SalesPrice { get; set; }

        public int Stock { get; set; }

        public int Status { get; set; }

        public bool IsBold { get; set; }

        public int Sort { get; set; }

        public string Channels { get; set; }
    }
}

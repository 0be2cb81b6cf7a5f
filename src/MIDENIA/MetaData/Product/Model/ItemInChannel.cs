/*
 * A product as listed in one channel, with status, flags and the external item number.
 */
namespace MIDENIA.MetaData.Product.Model
{
    /// <summary>
    /// 渠道中的商品：Status为1出售中，0仓库中；NumIID为淘宝店铺中的商品ID
    /// </summary>
    public class ItemInChannel
    {
        public int ID { get; set; }

        public int ProductID { get; set; }

        public string ChannelCode { get; set; }

        public string ProductName { get; set; }

        public string ProductNo { get; set; }

        public decimal SalesPrice { get; set; }

        public int Status { get; set; }

        public bool IsDel { get; set; }

        public bool IsRecommend { get; set; }

        public long NumIID { get; set; }

        /// <summary>
        /// 商品在外部渠道中的编号(NumIID)，未发布到外部渠道时为"0"
        /// </summary>
        public string OuterNo
        {
            // Computed from NumIID on each read and not settable, so it cannot drift from NumIID;
            // the default 0 reads as "0", and 123456 as "123456".
            get { return NumIID.ToString(); }
        }
    }
}

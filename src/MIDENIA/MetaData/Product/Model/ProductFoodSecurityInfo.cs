namespace MIDENIA.MetaData.Product.Model
{
    /// <summary>
    /// 食品安全信息
    /// </summary>
    public class ProductFoodSecurityInfo
    {
        public int ProductID { get; set; }

        /// <summary>
        /// 生产许可证号
        /// </summary>
        public string PrdLicenseNo { get; set; }

        /// <summary>
        /// 厂名
        /// </summary>
        public string Factory { get; set; }

        /// <summary>
        /// 保质期
        /// </summary>
        public string ShelfLife { get; set; }
    }
}

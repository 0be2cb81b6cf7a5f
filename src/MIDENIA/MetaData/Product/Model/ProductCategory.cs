namespace MIDENIA.MetaData.Product.Model
{
    /// <summary>
    /// 渠道的店铺分类
    /// </summary>
    public class ProductCategory
    {
        public int ID { get; set; }

        public string ChannelCode { get; set; }

        public string Name { get; set; }

        public int ParentID { get; set; }
    }
}

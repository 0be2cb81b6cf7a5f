/*
 * Name-list item with no logic; any "--" prefix is part of Name itself, not added by this class.
 */
namespace MIDENIA.MetaData.Product.Messaging
{
    /// <summary>
    /// 店铺分类的名称项：子分类名称前加"--"
    /// </summary>
    public class ProductNameTemporary
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string ChannelCode { get; set; }
    }
}

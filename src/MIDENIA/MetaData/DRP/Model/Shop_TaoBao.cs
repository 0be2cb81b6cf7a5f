/*
 * A shop list row that inherits every plugin field from V5Plugin_Info and adds the channel code,
 * title and account.
 */
namespace MIDENIA.MetaData.DRP.Model
{
    /// <summary>
    /// 分销插件的淘宝店铺列表：未删除的淘宝店铺及其插件信息（没有信息时State为0）
    /// </summary>
    public class Shop_TaoBao : V5Plugin_Info
    {
        public string ChannelCode { get; set; }

        public string Title { get; set; }

        public string Account { get; set; }
    }
}

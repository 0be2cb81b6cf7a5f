/*
 * Extra-item row holding one string value, tied either to an auto-reply rule ID or to a menu key.
 */
namespace MIDENIA.MetaData.WeiXin.Model
{
    /// <summary>
    /// 素材的附加项：自动回复规则(AutoresponderID)的关键词，或菜单(MenuKey)的链接
    /// </summary>
    public class MaterialPlus
    {
        public int ID { get; set; }

        public int AutoresponderID { get; set; }

        public string MenuKey { get; set; }

        public string KeyOrUrl { get; set; }
    }
}

/*
 * Menu entry with URL, parent reference and a MenuType string of channel-type letters; no logic.
 */
namespace MIDENIA.MetaData.Security.Model
{
    /// <summary>
    /// 菜单，MenuType为适用的渠道类型字母
    /// </summary>
    public class Menu
    {
        public int ID { get; set; }

        public string MenuName { get; set; }

        public string MenuUrl { get; set; }

        public int ParentID { get; set; }

        public string MenuType { get; set; }

        public string NickName { get; set; }
    }
}

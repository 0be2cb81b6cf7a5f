/*
 * Plain row for one custom menu button. ParentID nests buttons and SortOrder orders them, and both
 * are nullable so a row may leave them unset. It also carries a click count and the material to
 * reply with.
 */
using System;

namespace MIDENIA.MetaData.WeiXin.Model
{
    /// <summary>
    /// 微信公众号自定义菜单：type为"click"时按Key响应，否则打开Url
    /// </summary>
    public class Menu
    {
        public int ID { get; set; }

        public int? ParentID { get; set; }

        public int? SortOrder { get; set; }

        public string Name { get; set; }

        public string type { get; set; }

        public string Key { get; set; }

        public string Url { get; set; }

        public int? ClickTime { get; set; }

        public DateTime? DateCreated { get; set; }

        public DateTime? DateModified { get; set; }

        /// <summary>
        /// 点击菜单时回复的素材
        /// </summary>
        public int? MaterialManageID { get; set; }
    }
}

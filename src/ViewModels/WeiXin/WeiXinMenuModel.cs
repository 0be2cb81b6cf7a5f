/*
 * Describes one menu entry: ID, an ordering string, name, key or URL, a click counter and creation
 * and modification timestamps.
 */
using System;

namespace MIDENIA.App.BMC.UI.ViewModels.WeiXin
{
    public class WeiXinMenuModel
    {
        public int ID //菜单ID
        {
            get;
            set;
        }

        /// <summary>
        /// Order is a string, so sorting by it compares text and puts "10" before "2".
        /// </summary>
        public string Order
        {
            get;
            set;
        }

        public string MenuName //菜单名字
        {
            get;
            set;
        }

        public string KeyOrUrl //菜单路径
        {
            get;
            set;
        }

        public int ClickTimes //点击的次数
        {
            get;
            set;
        }

        /// <summary>
        /// Unset dates read DateTime.MinValue, since DateTime cannot be null.
        /// </summary>
        public DateTime CreateDate //菜单创建日期
        {
            get;
            set;
        }

        public DateTime ModifyDate //菜单修改日期
        {
            get;
            set;
        }
    }
}

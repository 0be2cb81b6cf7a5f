/*
 * Flattened view of one property as filled by WXLife.ConvertToWXLifeModel. ID, name, parent ID,
 * sort order and unit come from the property record, while the five boolean flags come from the
 * category link that matched it.
 */
namespace MIDENIA.App.BMC.UI.ViewModels.WeiXin
{
    public class WXLifeModel
    {
        public int ID //属性ID
        {
            get;
            set;
        }

        public string Name //属性名字
        {
            get ;
            set ;
        }

        public int ParentID //属性父类ID
        {
            get;
            set;
        }

        public int SortOrder //属性排序
        {
            get;
            set;
        }

        /// <summary>
        /// Copied unchanged from the property record, with no default.
        /// </summary>
        public string Unit
        {
            get;
            set;
        }

        public bool IsMust //是否必填
        {
            get;
            set;
        }

        public bool IsMulti //是否支持多选
        {
            get;
            set;
        }

        public bool IsItemProp //是否商品属性
        {
            get;
            set;
        }

        public bool IsInput //是否用户输入属性
        {
            get;
            set;
        }

        public bool IsEnum //是否枚举属性
        {
            get;
            set;
        }
    }
}

/*
 * Carries one category property's settings to the UI: its ID and name, a set of boolean usage
 * flags, its place in a parent/child hierarchy and a child template string. Each member is a plain
 * get/set wrapper over a private backing field with no validation. Any combination of values can
 * be stored, and nothing is derived from other members.
 */
namespace MIDENIA.App.BMC.UI.ViewModels.Category
{
    public class PropertiesViewModel
    {
        private long propertyID;
        /// <summary>
        /// 属性ID
        /// </summary>
        public long PropertyID { get { return propertyID; } set { propertyID = value; } }
        private string propertyName;
        /// <summary>
        /// 属性名称
        /// </summary>
        public string PropertyName { get { return propertyName; } set { propertyName = value; } }
        /// <summary>
        /// Each flag is stored on its own. Nothing here keeps pairs such as IsEnumProp and
        /// IsInputProp mutually exclusive, so callers decide which combinations make sense.
        /// </summary>
        private bool isKeyProp;
        /// <summary>
        /// 是否关键属性
        /// </summary>
        public bool IsKeyProp { get { return isKeyProp; } set { isKeyProp = value; } }
        private bool isSaleProp;
        /// <summary>
        /// 是否销售属性
        /// </summary>
        public bool IsSaleProp { get { return isSaleProp; } set {isSaleProp=value;} }
        private bool isColorProp;
        /// <summary>
        /// 是否颜色属性
        /// </summary>
        public bool IsColorProp { get { return isColorProp; } set { isColorProp = value; } }
        private bool isEnumProp;
        /// <summary>
        /// 是否枚举属性
        /// </summary>
        public bool IsEnumProp { get { return isEnumProp; } set { isEnumProp = value; } }
        private bool isInputProp;
        /// <summary>
        /// 是否用户输入属性
        /// </summary>
        public bool IsInputProp { get { return isInputProp; } set { isInputProp = value; } }
        private bool isItemProp;
        /// <summary>
        /// 是否商品属性
        /// </summary>
        public bool IsItemProp { get { return isItemProp; } set { isItemProp = value; } }
        private bool isMust;
        /// <summary>
        /// 是否必填
        /// </summary>
        public bool IsMust { get { return isMust; } set { isMust = value; } }
        private bool isMulti;
        /// <summary>
        /// 是否支持多选
        /// </summary>
        public bool IsMulti { get { return isMulti; } set { isMulti = value; } }
        /// <summary>
        /// Explicitly set to 0, which equals the long default. An entry built without a parent
        /// therefore reads ParentID 0.
        /// </summary>
        private long parentID = 0;
        /// <summary>
        /// 父ID
        /// </summary>
        public long ParentID { get { return parentID; } set { parentID = value; } }
        /// <summary>
        /// Also 0 unless assigned. Together with ParentID, it places the entry under a specific
        /// value of the parent property.
        /// </summary>
        private long parentVID=0;
        /// <summary>
        /// 父属性值ID
        /// </summary>
        public long ParentVID { get { return parentVID; } set { parentVID = value; } }
        /// <summary>
        /// Null until assigned, since no default template is supplied.
        /// </summary>
        private string childTemplate;
        /// <summary>
        /// 子属性导入模板
        /// </summary>
        public string ChildTemplate { get { return childTemplate; } set { childTemplate = value; } }
    }
}

/*
 * Holds one value of a category property for the UI: its own ID, the owning property's ID, the
 * value text and a parent-node flag. PropertyID matches PropertiesViewModel.PropertyID by name and
 * type, but nothing here checks that link.
 */
namespace MIDENIA.App.BMC.UI.ViewModels.Category
{
    public class PropertyValuesViewModel
    {
        private long propertyValueID;
        /// <summary>
        /// 属性值ID
        /// </summary>
        public long PropertyValueID { get { return propertyValueID; } set { propertyValueID = value; } }
        private long propertyID;
        /// <summary>
        /// 属性ID
        /// </summary>
        public long PropertyID { get { return propertyID; } set { propertyID = value; } }
        private string valueName;
        /// <summary>
        /// 属性值
        /// </summary>
        public string ValueName { get { return valueName; } set { valueName = value; } }
        private bool isParent;
        /// <summary>
        /// 是否父节点
        /// </summary>
        public bool IsParent { get { return isParent; } set { isParent = value; } }
    }
}

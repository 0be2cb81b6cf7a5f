/*
 * Describes a specification for the UI by ID and name, with flags for multiple selection and
 * required choice. Its values live separately in SpecValuesViewModel, joined by SpecID. Both flags
 * default to false.
 */
namespace MIDENIA.App.BMC.UI.ViewModels.Category
{
    public class SpecsViewModel
    {
        private long specID;
        /// <summary>
        /// 规格ID
        /// </summary>
        public long SpecID { get { return specID; } set { specID = value; } }
        private string specName;
        /// <summary>
        /// 规格名称
        /// </summary>
        public string SpecName { get { return specName; } set { specName = value; } }
        private bool isMulti;
        /// <summary>
        /// 是否支持多选
        /// </summary>
        public bool IsMulti { get { return isMulti; } set { isMulti = value; } }
        private bool isMust;
        /// <summary>
        /// 是否必选
        /// </summary>
        public bool IsMust { get { return isMust; } set { isMust = value; } }
    }
}

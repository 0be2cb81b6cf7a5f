/*
 * Holds one specification value: its ID, the ID of the spec it belongs to, its text and an alias
 * flag. SpecID corresponds to SpecsViewModel.SpecID by name and type only, and the class performs
 * no lookup or validation.
 */
namespace MIDENIA.App.BMC.UI.ViewModels.Category
{
    public class SpecValuesViewModel
    {
        private long specValueID;
        /// <summary>
        /// 规格值ID
        /// </summary>
        public long SpecValueID { get { return specValueID; } set { specValueID = value; } }
        private long specID;
        /// <summary>
        /// 规格ID
        /// </summary>
        public long SpecID { get { return specID; } set { specID = value; } }
        private string specValue;
        /// <summary>
        /// 规格值
        /// </summary>
        public string SpecValue { get { return specValue; } set { specValue = value; } }
        private bool isAllowAlias;
        /// <summary>
        /// 是否支持扩展
        /// </summary>
        public bool IsAllowAlias { get { return isAllowAlias; } set { isAllowAlias = value; } }
    }
}

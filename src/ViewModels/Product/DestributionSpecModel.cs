/*
 * Carries one specification value for distribution: its ID, its standard name and a separate
 * alias. Keeping name and alias as distinct strings lets both be shown or edited. Both start null.
 */
namespace MIDENIA.App.BMC.UI.ViewModels.Product
{
    public class DestributionSpecModel
    {
        private long specValueID;
        /// <summary>
        /// 规格值iD
        /// </summary>
        public long SpecValueID { get { return specValueID; } set { specValueID = value; } }
        private string specValueName;
        /// <summary>
        /// 规格值名称
        /// </summary>
        public string SpecValueName { get { return specValueName; } set { specValueName = value; } }
        private string specValueAlias;
        /// <summary>
        /// 规格值别名
        /// </summary>
        public string SpecValueAlias { get { return specValueAlias; } set { specValueAlias = value; } }
    }
}

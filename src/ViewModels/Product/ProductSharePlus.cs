/*
 * Wraps a ProductShare with an isNext flag that defaults to false.
 */
using MIDENIA.MetaData.DRP.Model;

namespace MIDENIA.App.BMC.UI.ViewModels.Product
{
    public class ProductSharePlus
    {

        public ProductShare productShare { get; set; }
        public bool isNext { get; set; }
    }
}

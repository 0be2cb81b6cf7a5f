/*
 * Produces one spec model per category spec link, in link order, filling name and flags from the
 * spec with the same ID.
 */
using System.Collections.Generic;
using MIDENIA.App.BMC.UI.ViewModels.Category;

namespace MIDENIA.App.BMC.UI.Mapping.Category
{
    public class SpecsMapper
    {

        public static List<SpecsViewModel> ConvertToSpecsModel(MetaData.Category.View.CategoryView view)
        {
            var categoryBySpecs = view.CategoryBySpecs;
            var specs = view.Specs;

            List<SpecsViewModel> listSpecs = new List<SpecsViewModel>();

            foreach (var specProp in categoryBySpecs)
            {
                SpecsViewModel specsViewModel = new SpecsViewModel();
                specsViewModel.SpecID = specProp.SpecID;
                // If no spec matches, the model keeps only SpecID; if several match, the last
                // one's values win.
                foreach (var spec in specs)
                {
                    if (specProp.SpecID == spec.ID)
                    {
                        specsViewModel.SpecName = spec.Name;
                        specsViewModel.IsMulti = spec.IsMulti;
                        specsViewModel.IsMust = spec.IsMust;

                    }
                }
                // The model is added whether or not a spec was found.
                listSpecs.Add(specsViewModel);

            }

            return listSpecs;
        }
    }
}

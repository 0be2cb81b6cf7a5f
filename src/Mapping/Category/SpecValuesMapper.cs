/*
 * Lists the spec values a category allows through a three-way join. Category spec links are
 * matched to spec-value links on SpecID, and those to spec values on value ID. Each hit copies the
 * value text and the category link's IsAllowAlias flag, in category-spec order.
 */
using System.Collections.Generic;
using MIDENIA.MetaData.Category.View;
using MIDENIA.App.BMC.UI.ViewModels.Category;

namespace MIDENIA.App.BMC.UI.Mapping.Category
{
    public class SpecValuesMapper
    {
        public static List<SpecValuesViewModel> ConvertToSpecValuesViewModel(MetaData.Category.View.CategoryView view)
        {
            
            var categoryBySpecs = view.CategoryBySpecs;
            var categoryBySpecValues = view.CategoryBySpecValues;
            var specValues = view.SpecValues;

            List<SpecValuesViewModel> listSpecsValues = new List<SpecValuesViewModel>();
            
            foreach (var categoryBySpec in categoryBySpecs)
            {
                foreach (var specBySpecValue in categoryBySpecValues)
                {
                    foreach (var specValue in specValues)
                    {
                        // A model is created for every combination but added only when both keys
                        // match; e.g. specs {3}, links {(3,10),(4,11)} and values {10,11} give one
                        // entry, value 10 of spec 3.
                        SpecValuesViewModel specValuesViewModel = new SpecValuesViewModel();
                        if (categoryBySpec.SpecID == specBySpecValue.SpecID && specBySpecValue.SpecValueID == specValue.ID)
                        {
                            specValuesViewModel.SpecValueID = specBySpecValue.SpecValueID;
                            specValuesViewModel.SpecID = specBySpecValue.SpecID;
                            specValuesViewModel.SpecValue = specValue.Value;
                            specValuesViewModel.IsAllowAlias = categoryBySpec.IsAllowAlias;

                            listSpecsValues.Add(specValuesViewModel);
                        }
                    }
                }
            }

            return listSpecsValues;

        }
    }
}

/*
 * Filters a category's property values down to one property and copies ID, name and IsParent into
 * view models, keeping the view's order. A propertyID with no values gives an empty list.
 */
using System.Collections.Generic;
using MIDENIA.MetaData.Category.View;
using MIDENIA.App.BMC.UI.ViewModels.Category;

namespace MIDENIA.App.BMC.UI.Mapping.Category
{
    public class propertyValuesMapper
    {
        public static List<PropertyValuesViewModel> ConvertToPropertyValuesModel(MetaData.Category.View.CategoryView view, long propertyID)
        {
            List<PropertyValuesViewModel> valueModels = new List<PropertyValuesViewModel>();
            var propertyValues = view.PropertyValues;
            foreach (var propertyValue in propertyValues)
            {
                if (propertyValue.PropertyID == propertyID)
                {
                    PropertyValuesViewModel valueModel = new PropertyValuesViewModel();
                    valueModel.PropertyID = propertyID;
                    valueModel.PropertyValueID = propertyValue.ID;
                    valueModel.ValueName = propertyValue.Name;
                    valueModel.IsParent = propertyValue.IsParent;
                    valueModels.Add(valueModel);
                }

            }

            return valueModels;

        }


    }
}

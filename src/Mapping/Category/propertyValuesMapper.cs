using System.Collections.Generic;
using MIDENIA.MetaData.Category.View;
using MIDENIA.App.BMC.UI.ViewModels.Category;

namespace MIDENIA.App.BMC.UI.Mapping.Category
{
    public class propertyValuesMapper
    {
        public static List<PropertyValuesViewModel> ConvertToPropertyValuesModel(MetaData.Category.View.CategoryView view, long propertyID)
        {
            List<PropertyValuesViewModel> lpv = new List<PropertyValuesViewModel>();
            var propertyValues = view.PropertyValues;
            foreach (var propertyValue in propertyValues)
            {
                if (propertyValue.PropertyID == propertyID)
                {
                    PropertyValuesViewModel pv = new PropertyValuesViewModel();
                    pv.PropertyID = propertyID;
                    pv.PropertyValueID = propertyValue.ID;
                    pv.ValueName = propertyValue.Name;
                    pv.IsParent = propertyValue.IsParent;
                    lpv.Add(pv);
                }

            }

            return lpv;

        }


    }
}

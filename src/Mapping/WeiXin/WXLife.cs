/*
 * Builds a flat list of WXLifeModel objects from a WXCategoryView by joining its
 * category-to-property links with its property records on property ID. Each link supplies the
 * per-category flags. The first property with a matching ID supplies the name, parent, sort order
 * and unit.
 */
using System.Collections.Generic;
using MIDENIA.MetaData;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.MetaData.WeiXin.View;
using MIDENIA.App.BMC.UI.ViewModels.WeiXin;

namespace MIDENIA.App.BMC.UI.Mapping.WeiXin
{
    public class WXLife
    {
        public List<WXLifeModel> ConvertToWXLifeModel(WXCategoryView wxCategoryView)
        {
            List<WXLifeModel> WXLifeModelList = new List<WXLifeModel>();
            WXLifeModel WXLifeModel;
            // Output follows link order, not property order. A null view or a null link collection
            // throws NullReferenceException here.
            foreach (WXLifeCatByProperty categoryLink in wxCategoryView.WXLifeCatByProperty)
            {
                foreach (WXLifeProperty property in wxCategoryView.WXLifeProperty)
                {
                    // This is a nested linear scan, so the cost is links times properties. A link
                    // whose PropertyID matches no property adds nothing.
                    if (categoryLink.PropertyID == property.ID)
                    {
                        WXLifeModel = new WXLifeModel
                        {
                            ID = property.ID,
                            Name = property.Name,
                            ParentID = property.ParentID,
                            SortOrder = property.SortOrder,
                            Unit = property.Unit,
                            IsMust = categoryLink.IsMust,
                            IsMulti = categoryLink.IsMulti,
                            IsItemProp = categoryLink.IsItemProp,
                            IsInput = categoryLink.IsInput,
                            IsEnum = categoryLink.IsEnum
                        };
                        WXLifeModelList.Add(WXLifeModel);
                        // Stops at the first match, so duplicate property IDs still yield only one
                        // model per link.
                        break;
                    }
                }
            }
            return WXLifeModelList;
        }
    }
}

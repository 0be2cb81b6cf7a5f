using System.Collections.Generic;
using MIDENIA.MetaData;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.MetaData.WeiXin.View;
using MIDENIA.App.BMC.UI.ViewModels.WeiXin;

namespace MIDENIA.App.BMC.UI.Mapping.WeiXin
{
    /// <summary>
    /// Joins a category's property links with the property definitions to build the form model for
    /// chat-platform shop categories.
    /// </summary>
    public class WXLife
    {
        /// <summary>
        /// Output follows the order of WXLifeCatByProperty. A link with no matching property ID is
        /// dropped, and each duplicate link yields its own model. A null view or null collection
        /// throws on enumeration.
        /// </summary>
        public List<WXLifeModel> ConvertToWXLifeModel(WXCategoryView wxCategoryView)
        {
            List<WXLifeModel> WXLifeModelList = new List<WXLifeModel>();
            WXLifeModel WXLifeModel;
            foreach (WXLifeCatByProperty tempWXLifeCatByProperty in wxCategoryView.WXLifeCatByProperty)
            {
                foreach (WXLifeProperty tempWXLifeProperty in wxCategoryView.WXLifeProperty)
                {
                    if (tempWXLifeCatByProperty.PropertyID == tempWXLifeProperty.ID)
                    {
                        // Name, parent, sort order and unit come from the property. The
                        // requirement and input flags come from the category link.
                        WXLifeModel = new WXLifeModel
                        {
                            ID = tempWXLifeProperty.ID,
                            Name = tempWXLifeProperty.Name,
                            ParentID = tempWXLifeProperty.ParentID,
                            SortOrder = tempWXLifeProperty.SortOrder,
                            Unit = tempWXLifeProperty.Unit,
                            IsMust = tempWXLifeCatByProperty.IsMust,
                            IsMulti = tempWXLifeCatByProperty.IsMulti,
                            IsItemProp = tempWXLifeCatByProperty.IsItemProp,
                            IsInput = tempWXLifeCatByProperty.IsInput,
                            IsEnum = tempWXLifeCatByProperty.IsEnum
                        };
                        WXLifeModelList.Add(WXLifeModel);
                        // Stops at the first match, so if property IDs repeat, only the earliest
                        // one is used.
                        break;
                    }
                }
            }
            return WXLifeModelList;
        }
    }
}

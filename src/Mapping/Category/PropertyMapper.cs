using System.Collections.Generic;
using MIDENIA.MetaData.Category.View;
using MIDENIA.App.BMC.UI.ViewModels.Category;
using System.Web;

namespace MIDENIA.App.BMC.UI.Mapping.Category
{
    public class PropertyMapper
    {
        /// <summary>
        /// 将类目视图CategoryView转换为PropertiesViewModel列表
        /// </summary>
        public static List<PropertiesViewModel> ConvertToPropertyModel(MetaData.Category.View.CategoryView view,  int mark)
        {
            List<PropertiesViewModel> lp = new List<PropertiesViewModel>();

            if (mark == 0)

            {
               var cateListPropertyProps= view.CategoryByProperties;
                 var cateProps= view.Properties;

                 foreach (var cateListPropertyProp in cateListPropertyProps)
                 {
                     
                     foreach(var cateProp in cateProps)
                     {
                         if (cateProp.ParentID == 0 && cateProp.ID == cateListPropertyProp.PropertyID)
                         {

                             PropertiesViewModel p1 = new PropertiesViewModel();
                             p1.PropertyID = cateListPropertyProp.PropertyID;
                             p1.PropertyName = cateProp.Name;
                             p1.ParentID = cateProp.ParentID;
                             p1.IsKeyProp = cateListPropertyProp.IsKeyProp;
                             p1.IsSaleProp = cateListPropertyProp.IsSaleProp;
                             p1.IsInputProp = cateListPropertyProp.IsInputProp;
                             p1.IsEnumProp = cateListPropertyProp.IsEnumProp;
                             p1.IsColorProp = cateListPropertyProp.IsColorProp;
                             p1.IsItemProp = cateListPropertyProp.IsItemProp;
                             p1.IsMust = cateListPropertyProp.IsMust;
                             p1.IsMulti = cateListPropertyProp.IsMulti;
                             p1.ChildTemplate = cateListPropertyProp.ChildTemplate;
                             lp.Add(p1);
                         }
                         
                     
                         
                     }
                 
                 }
             
                

            }
            else
            {
                var cateListPropertyProps = view.CategoryByProperties;
                var cateProps = view.Properties;

                foreach (var cateListPropertyProp in cateListPropertyProps)
                {

                    foreach (var cateProp in cateProps)
                    {
                        if (cateProp.ID == cateListPropertyProp.PropertyID)
                        {

                            PropertiesViewModel p1 = new PropertiesViewModel();
                            p1.PropertyID = cateListPropertyProp.PropertyID;
                            p1.PropertyName = cateProp.Name;
                            p1.ParentID = cateProp.ParentID;
                            p1.IsKeyProp = cateListPropertyProp.IsKeyProp;
                            p1.IsSaleProp = cateListPropertyProp.IsSaleProp;
                            p1.IsInputProp = cateListPropertyProp.IsInputProp;
                            p1.IsEnumProp = cateListPropertyProp.IsEnumProp;
                            p1.IsColorProp = cateListPropertyProp.IsColorProp;
                            p1.IsItemProp = cateListPropertyProp.IsItemProp;
                            p1.IsMust = cateListPropertyProp.IsMust;
                            p1.IsMulti = cateListPropertyProp.IsMulti;
                            p1.ParentVID = cateProp.ParentVID;
                            lp.Add(p1);
                        }

                    }

                }



            }


            return lp;

        }


    }
}

/*
 * Builds a category's property list by joining its property links (CategoryByProperties) with the
 * property definitions (Properties) on property ID. Results follow link order, and each matching
 * definition yields one model, so duplicate IDs give duplicate entries. Flags come from the link;
 * name and parent come from the definition. The mark argument picks the shape: 0 keeps only
 * top-level properties and carries ChildTemplate, while any other value keeps all of them and
 * carries ParentVID.
 */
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
            List<PropertiesViewModel> properties = new List<PropertiesViewModel>();

            // With mark 0 only definitions with ParentID 0 qualify; e.g. links for IDs 5 and 7,
            // where 7 has ParentID 5, give just the model for 5.
            if (mark == 0)

            {
               var cateListPropertyProps= view.CategoryByProperties;
                 var cateProps= view.Properties;

                 // The nested scan does one comparison for every link-and-definition pair.
                 foreach (var cateListPropertyProp in cateListPropertyProps)
                 {
                     
                     foreach(var cateProp in cateProps)
                     {
                         if (cateProp.ParentID == 0 && cateProp.ID == cateListPropertyProp.PropertyID)
                         {

                             PropertiesViewModel property = new PropertiesViewModel();
                             property.PropertyID = cateListPropertyProp.PropertyID;
                             property.PropertyName = cateProp.Name;
                             property.ParentID = cateProp.ParentID;
                             property.IsKeyProp = cateListPropertyProp.IsKeyProp;
                             property.IsSaleProp = cateListPropertyProp.IsSaleProp;
                             property.IsInputProp = cateListPropertyProp.IsInputProp;
                             property.IsEnumProp = cateListPropertyProp.IsEnumProp;
                             property.IsColorProp = cateListPropertyProp.IsColorProp;
                             property.IsItemProp = cateListPropertyProp.IsItemProp;
                             property.IsMust = cateListPropertyProp.IsMust;
                             property.IsMulti = cateListPropertyProp.IsMulti;
                             // ChildTemplate is copied only in this branch, so ParentVID keeps its
                             // default here.
                             property.ChildTemplate = cateListPropertyProp.ChildTemplate;
                             properties.Add(property);
                         }
                         
                     
                         
                     }
                 
                 }
             
                

            }
            else
            {
                // Any non-zero mark also takes in child properties, each carrying ParentID and
                // ParentVID.
                var cateListPropertyProps = view.CategoryByProperties;
                var cateProps = view.Properties;

                foreach (var cateListPropertyProp in cateListPropertyProps)
                {

                    foreach (var cateProp in cateProps)
                    {
                        if (cateProp.ID == cateListPropertyProp.PropertyID)
                        {

                            PropertiesViewModel property = new PropertiesViewModel();
                            property.PropertyID = cateListPropertyProp.PropertyID;
                            property.PropertyName = cateProp.Name;
                            property.ParentID = cateProp.ParentID;
                            property.IsKeyProp = cateListPropertyProp.IsKeyProp;
                            property.IsSaleProp = cateListPropertyProp.IsSaleProp;
                            property.IsInputProp = cateListPropertyProp.IsInputProp;
                            property.IsEnumProp = cateListPropertyProp.IsEnumProp;
                            property.IsColorProp = cateListPropertyProp.IsColorProp;
                            property.IsItemProp = cateListPropertyProp.IsItemProp;
                            property.IsMust = cateListPropertyProp.IsMust;
                            property.IsMulti = cateListPropertyProp.IsMulti;
                            // This branch copies ParentVID instead of ChildTemplate, which keeps
                            // its default.
                            property.ParentVID = cateProp.ParentVID;
                            properties.Add(property);
                        }

                    }

                }



            }


            // The list is empty when no link matches a definition; it is never null.
            return properties;

        }


    }
}

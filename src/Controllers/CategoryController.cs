namespace MIDENIA.App.BMC.UI.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Mvc;
    using MIDENIA.App.BMC.UI.Infrastructure;
    using MIDENIA.App.BMC.UI.Mapping.Category;
    using MIDENIA.MetaData.Category.Model;
    using MIDENIA.Portal.Taobao.Repositories;
    using MIDENIA.Portal.Taobao.Services;
    using MIDENIA.App.BMC.UI.ViewModels.Category;
    using Newtonsoft.Json;
    using MIDENIA.MetaData.Category.View;

    public class CategoryController : AuthorizedController
    {
        private ICategoryService categoryService = new CategoryService();
        /// <summary>
        /// 分类
        /// </summary>
        /// <returns></returns>
        public string Categories()
        {
            string categoryID = Request.QueryString["categoryID"];
            long catID = 0;
            if (!string.IsNullOrEmpty(categoryID))
            {
                long.TryParse(categoryID, out catID);
            }
            var categories = this.categoryService.GetCategoryList(catID);
            string jsonData = JsonConvert.SerializeObject(categories);
            return jsonData;
        }

        /// <summary>
        /// 类目属性
        /// </summary>
        /// <returns></returns>
        public string Properties()
        {
            string categoryID = Request.QueryString["categoryID"];
            long catID = 0;
            if (!string.IsNullOrEmpty(categoryID))
            {
                long.TryParse(categoryID, out catID);
            }
            var category = this.categoryService.GetCategoryByID(catID);
            if (category != null)
            {
                List<PropertiesViewModel> dataModel = PropertyMapper.ConvertToPropertyModel(category, 0);
                string jsonData = JsonConvert.SerializeObject(dataModel);
                return jsonData;
            }
            return string.Empty;
        }

        public string GetAllPropertiesByCategory(long categoryID)
        {
            var category = this.categoryService.GetCategoryByID(categoryID);
            if (category != null)
            {
                List<PropertiesViewModel> dataModel = PropertyMapper.ConvertToPropertyModel(category, 1);
                string jsonData = JsonConvert.SerializeObject(dataModel);
                return jsonData;
            }
            return string.Empty;
        }

        /// <summary>
        /// 属性值
        /// </summary>
        /// <returns></returns>
        public string PropertyValues()
        {
            string categoryID = Request.QueryString["categoryID"];
            string propertyID = Request.QueryString["propertyID"];
            long catID = 0, propID = 0;
            if (!string.IsNullOrEmpty(categoryID))
            {
                long.TryParse(categoryID, out catID);
            }
            if (!string.IsNullOrEmpty(propertyID))
            {
                long.TryParse(propertyID, out propID);
            }
            var category = this.categoryService.GetCategoryByID(catID);
            if (category != null)
            {
                List<PropertyValuesViewModel> dataModel = propertyValuesMapper.ConvertToPropertyValuesModel(category, propID);
                string jsonData = JsonConvert.SerializeObject(dataModel);
                return jsonData;
            }
            return string.Empty;
        }

        public string SubPropertyValues()
        {
            string categoryID = Request.QueryString["categoryID"];
            string parentVID = Request.QueryString["parentVID"];
            long catID = 0, pVID = 0;
            if (!string.IsNullOrEmpty(categoryID))
            {
                long.TryParse(categoryID, out catID);
            }
            if (!string.IsNullOrEmpty(parentVID))
            {
                long.TryParse(parentVID, out pVID);
            }
            var category = this.categoryService.GetCategoryByID(catID,pVID);
            if (category != null)
            {
                List<PropertyValue> dataModel = category.SubPropertyValues; 
                string jsonData = JsonConvert.SerializeObject(dataModel);
                return jsonData;
            }
            return string.Empty;
        }

        /// <summary>
        /// 销售规格
        /// </summary>
        /// <returns></returns>
        public string Specs()
        {
            string categoryID = Request.QueryString["categoryID"];
            long catID = 0;
            if (!string.IsNullOrEmpty(categoryID))
            {
                long.TryParse(categoryID, out catID);
            }
            var category = this.categoryService.GetCategoryByID(catID);
            if (category != null)
            {
                List<SpecsViewModel> dataModel = SpecsMapper.ConvertToSpecsModel(category);
                string jsonData = JsonConvert.SerializeObject(dataModel);
                return jsonData;
            }
            return string.Empty;
        }

        /// <summary>
        /// 销售规格值
        /// </summary>
        /// <returns></returns>
        public string SpecValues()
        {
            string categoryID = Request.QueryString["categoryID"];
            string specID = Request.QueryString["specID"];
            long catID = 0, sID = 0;
            if (!string.IsNullOrEmpty(categoryID))
            {
                long.TryParse(categoryID, out catID);
            }
            if (!string.IsNullOrEmpty(specID))
            {
                long.TryParse(specID, out sID);
            }
            var category = this.categoryService.GetCategoryByID(catID);
            if (category != null)
            {
                List<SpecValuesViewModel> result = new List<SpecValuesViewModel>();
                List<SpecValuesViewModel> dataModel = SpecValuesMapper.ConvertToSpecValuesViewModel(category);
                foreach (var item in dataModel)
                {
                    if (sID == item.SpecID)
                    {
                        result.Add(item);
                    }

                }
                
                string jsonData = JsonConvert.SerializeObject(result);
                return jsonData;
            }
            return string.Empty;
        }

        /// <summary>
        /// 查询淘宝分类
        /// </summary>
        /// <param name="categoryID"></param>
        /// <returns></returns>
        public string GetCategoryByTBCID(Int64 categoryID)
        {
            return this.categoryService.GetCategoryByTBCID(categoryID);
        }

        /// <summary>
        /// 根据淘宝分类查询属性
        /// </summary>
        /// <param name="catoryID"></param>
        /// <returns></returns>
        public string GetPropertyByCatoryID(string catoryID)
        {
            MIDENIA.Portal.Taobao.Repositories.PropertyRepository repository = new PropertyRepository();

           var results= repository.GetPropertyValueByCategoryID(long.Parse(catoryID));
           string jsonData = JsonConvert.SerializeObject(results);
           return jsonData;
        }
    }
}

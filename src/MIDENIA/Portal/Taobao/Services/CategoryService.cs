/*
 * Reads Taobao category data: the children of a parent, and the JSON path from the top category
 * down to a given one. It also gathers one category's properties, values and specs from several
 * repositories into a CategoryView.
 */
using System.Collections.Generic;
using System.Linq;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Category.Model;
using MIDENIA.MetaData.Category.View;
using Newtonsoft.Json;

namespace MIDENIA.Portal.Taobao.Services
{
    /// <summary>
    /// 淘宝类目及其属性、销售规格
    /// </summary>
    public class CategoryService : Service<Category>, ICategoryService
    {
        /// <summary>
        /// 下级类目，parentID为0时为一级类目
        /// </summary>
        public List<Category> GetCategoryList(long parentID)
        {
            return Filter(c => c.ParentID == parentID).OrderBy(c => c.ID).ToList();
        }

        public CategoryView GetCategoryByID(long categoryID)
        {
            // Passing parentVID 0 leaves SubPropertyValues empty.
            return GetCategoryByID(categoryID, 0);
        }

        /// <summary>
        /// 类目的属性、属性值、销售规格和规格值，SubPropertyValues为属性值parentVID下的子属性值；类目不存在时为null
        /// </summary>
        public CategoryView GetCategoryByID(long categoryID, long parentVID)
        {
            // An unknown category returns null before any other table is read.
            if (Find(c => c.ID == categoryID) == null)
            {
                return null;
            }
            var byProperties = new Repository<CategoryByProperty>().Filter(c => c.CategoryID == categoryID).ToList();
            var values = new Repository<PropertyValue>().Filter(v => v.CategoryID == categoryID).ToList();
            var bySpecs = new Repository<CategoryBySpec>().Filter(c => c.CategoryID == categoryID).ToList();
            var bySpecValues = new Repository<CategoryBySpecValue>().Filter(c => c.CategoryID == categoryID).ToList();
            // The IDs taken from the link rows select the matching Property, Spec and SpecValue
            // rows in the queries below.
            var propertyIDs = byProperties.Select(c => c.PropertyID).ToList();
            var specIDs = bySpecs.Select(c => c.SpecID).ToList();
            var specValueIDs = bySpecValues.Select(c => c.SpecValueID).ToList();
            // SubPropertyValues is empty for parentVID 0; for parentVID 20 it holds this
            // category's values whose ParentVID is 20.
            return new CategoryView
            {
                CategoryByProperties = byProperties,
                Properties = new Repository<Property>().Filter(p => propertyIDs.Contains(p.ID)).ToList(),
                PropertyValues = values,
                SubPropertyValues = values.Where(v => parentVID != 0 && v.ParentVID == parentVID).ToList(),
                CategoryBySpecs = bySpecs,
                CategoryBySpecValues = bySpecValues,
                Specs = new Repository<Spec>().Filter(s => specIDs.Contains(s.ID)).ToList(),
                SpecValues = new Repository<SpecValue>().Filter(s => specValueIDs.Contains(s.ID)).ToList()
            };
        }

        /// <summary>
        /// 淘宝类目从一级类目到它本身的路径(JSON)，类目不存在时为空串
        /// </summary>
        public string GetCategoryByTBCID(long categoryID)
        {
            var path = new List<Category>();
            // Climbs through the parents until ParentID is 0 or a parent is missing, inserting
            // each at the front; category 3 under 2 under 1 gives the path 1, 2, 3.
            for (Category category = Find(c => c.ID == categoryID); category != null; category = category.ParentID == 0 ? null : Find(c => c.ID == category.ParentID))
            {
                path.Insert(0, category);
            }
            // An unknown category leaves the path empty, so the result is an empty string rather
            // than a JSON array.
            return path.Count == 0 ? string.Empty : JsonConvert.SerializeObject(path);
        }
    }
}

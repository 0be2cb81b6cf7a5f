/*
 * Loads a category's property links and the properties they point to in two queries: first the
 * link rows for the category, then the properties whose IDs appear in those links. An unknown
 * category yields two empty lists.
 */
using System.Linq;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.MetaData.WeiXin.View;
using MIDENIA.Service.Market.IServices.Interfaces;

namespace MIDENIA.Service.Market.Services
{
    /// <summary>
    /// 微生活类目属性服务
    /// </summary>
    public class WXLifeService : Service<WXLifeCatByProperty>, IWXLifeService
    {
        /// <summary>
        /// 类目的属性关联及关联到的属性
        /// </summary>
        public WXCategoryView GetAllPropertyByCategoryID(int categoryID)
        {
            var links = Filter(c => c.CategoryID == categoryID).ToList();
            var propertyIDs = links.Select(c => c.PropertyID).ToList();
            var properties = new Repository<WXLifeProperty>().Filter(p => propertyIDs.Contains(p.ID)).ToList();
            return new WXCategoryView
            {
                WXLifeCatByProperty = links,
                WXLifeProperty = properties
            };
        }
    }
}

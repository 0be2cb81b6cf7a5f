using System.Collections.Generic;
using System.Linq;
using MIDENIA.Framework.Data;
using MIDENIA.MetaData.Category.Model;

namespace MIDENIA.Portal.Taobao.Repositories
{
    public class PropertyRepository : Repository<PropertyValue>
    {
        /// <summary>
        /// 淘宝类目的所有属性值
        /// </summary>
        public List<PropertyValue> GetPropertyValueByCategoryID(long categoryID)
        {
            return Filter(v => v.CategoryID == categoryID).ToList();
        }
    }
}

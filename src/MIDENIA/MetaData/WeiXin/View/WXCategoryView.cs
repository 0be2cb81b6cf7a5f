/*
 * Pairs the link rows for a category with the property rows they refer to by PropertyID.
 */
using System.Collections.Generic;
using MIDENIA.MetaData.WeiXin.Model;

namespace MIDENIA.MetaData.WeiXin.View
{
    /// <summary>
    /// 微生活类目的属性关联及其属性
    /// </summary>
    public class WXCategoryView
    {
        public IEnumerable<WXLifeCatByProperty> WXLifeCatByProperty { get; set; }

        public IEnumerable<WXLifeProperty> WXLifeProperty { get; set; }
    }
}

/*
 * Declares a service over WXLifeCatByProperty rows, with one call that returns a category's
 * properties as a WXCategoryView.
 */
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.MetaData.WeiXin.View;

namespace MIDENIA.Service.Market.IServices.Interfaces
{
    /// <summary>
    /// 微生活类目属性服务
    /// </summary>
    public interface IWXLifeService : IService<WXLifeCatByProperty>
    {
        WXCategoryView GetAllPropertyByCategoryID(int categoryID);
    }
}

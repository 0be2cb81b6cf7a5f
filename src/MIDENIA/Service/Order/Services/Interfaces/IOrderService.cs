/*
 * Contract for OrderService: the generic IService operations on orders plus a few lookup and
 * order-setting methods. OrderService has many more public methods than these.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Order.Model;
using MIDENIA.MetaData.Order.View;

namespace MIDENIA.Service.Order.Services.Interfaces
{
    /// <summary>
    /// 订单服务
    /// </summary>
    public interface IOrderService : IService<MetaData.Order.Model.Order>
    {
        List<string> GetOrderNumberAndCustomerAccount();

        /// <summary>
        /// 新增条件分组及其条件取值
        /// </summary>
        void SaveGroup(GroupView groupView);

        List<DownloadSetting> GetDownloadSetting();

        /// <summary>
        /// 以list替换全部下载设置
        /// </summary>
        void SaveDownloadSettings(List<DownloadSetting> list);
    }
}

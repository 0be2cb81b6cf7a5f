using System.Collections.Generic;
using MIDENIA.Framework.Services;

namespace MIDENIA.Service.Order.Services.Interfaces
{
    /// <summary>
    /// 订单服务
    /// </summary>
    public interface IOrderService : IService<MetaData.Order.Model.Order>
    {
        List<string> GetOrderNumberAndCustomerAccount();
    }
}

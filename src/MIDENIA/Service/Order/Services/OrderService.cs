using MIDENIA.Framework.Services;
using MIDENIA.Service.Order.Services.Interfaces;

namespace MIDENIA.Service.Order.Services
{
    /// <summary>
    /// 订单服务
    /// </summary>
    public class OrderService : Service<MetaData.Order.Model.Order>, IOrderService
    {
    }
}

using MIDENIA.MetaData.Order.View;
using MIDENIA.Service.Order.Services;

namespace MIDENIA.Service.WS
{
    /// <summary>
    /// 订单服务的对外接口
    /// </summary>
    public class WSOrderService
    {
        public OrderView GetOrderView(int id)
        {
            return new OrderService().GetOrderView(id);
        }
    }
}

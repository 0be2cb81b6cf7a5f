/*
 * Records order price changes through the generic Service base; AddOrderPrice returns Add's result
 * unchanged.
 */
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Order.Model;

namespace MIDENIA.Service.Order.Services
{
    /// <summary>
    /// 订单改价记录
    /// </summary>
    public class OrderPriceService : Service<OrderPrice>
    {
        public int AddOrderPrice(OrderPrice orderPrice)
        {
            return Add(orderPrice);
        }
    }
}

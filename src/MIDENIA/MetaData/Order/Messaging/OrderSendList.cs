/*
 * Wraps OrderSend entries for batch shipping; the list starts null until assigned.
 */
using System.Collections.Generic;

namespace MIDENIA.MetaData.Order.Messaging
{
    /// <summary>
    /// 批量发货的订单
    /// </summary>
    public class OrderSendList
    {
        public List<OrderSend> OrderSendLists { get; set; }
    }
}

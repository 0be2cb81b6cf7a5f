/*
 * Flat list row combining order fields with the recipient's name and phone; StatusID is a plain
 * int read against OrderStatus values 1 to 6, and Customer holds a name string rather than a
 * customer number.
 */
using System;

namespace MIDENIA.MetaData.Order.View
{
    /// <summary>
    /// 订单列表的一行：订单及其收件人（视图V5ESB_Order_OrderReport），Customer为买家
    /// </summary>
    public class OrderReport
    {
        public int ID { get; set; }

        public string OrderNumber { get; set; }

        public string Code { get; set; }

        public string AppCode { get; set; }

        public string Customer { get; set; }

        public string ReceivingName { get; set; }

        public string ReceivingMobilePhone { get; set; }

        public decimal Amount { get; set; }

        public int StatusID { get; set; }

        public string ExpressName { get; set; }

        public DateTime DateCreated { get; set; }
    }
}

/*
 * One trail entry linked to its order by OrderNumber; Content is free text with no length check
 * here.
 */
using System;

namespace MIDENIA.MetaData.Order.Model
{
    /// <summary>
    /// 订单操作轨迹
    /// </summary>
    public class OrderLog
    {
        public int ID { get; set; }

        public string OrderNumber { get; set; }

        public string Content { get; set; }

        public string CreatedBy { get; set; }

        public DateTime DateCreated { get; set; }
    }
}

/*
 * Tag definition with audit fields; Color is a free string, and DateCreated and DateModified are
 * non-nullable, so they read as DateTime.MinValue when never assigned.
 */
using System;

namespace MIDENIA.MetaData.Order.Model
{
    /// <summary>
    /// 订单的自定义标签
    /// </summary>
    public class OrderTag
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public string Color { get; set; }

        public string CreatedBy { get; set; }

        public DateTime DateCreated { get; set; }

        public string ModifiedBy { get; set; }

        public DateTime DateModified { get; set; }
    }
}

/*
 * Group header with audit fields; DateModified is nullable so an unedited group can have no
 * modification time, while DateCreated cannot be null and is DateTime.MinValue if never assigned.
 */
using System;

namespace MIDENIA.MetaData.Order.Model
{
    /// <summary>
    /// 问题订单的条件分组
    /// </summary>
    public class Group
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public string Status { get; set; }

        public string CreatedBy { get; set; }

        public DateTime DateCreated { get; set; }

        public string ModifiedBy { get; set; }

        public DateTime? DateModified { get; set; }
    }
}

/*
 * One condition value within a group, linked to Group by GroupID; Value is a free string whose
 * meaning depends on ConditionTagID and ConditionID.
 */
using System;

namespace MIDENIA.MetaData.Order.Model
{
    /// <summary>
    /// 问题订单条件的取值：ConditionTagID为条件类别（1商品、2地址、3客户），ConditionID为其中的条件
    /// </summary>
    public class GroupValue
    {
        public int ID { get; set; }

        public int GroupID { get; set; }

        public int ConditionTagID { get; set; }

        public int ConditionID { get; set; }

        public string Value { get; set; }

        public string ModifiedBy { get; set; }

        public DateTime? DateModified { get; set; }
    }
}

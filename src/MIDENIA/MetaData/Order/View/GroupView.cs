/*
 * Pairs a Group with its GroupValue rows; both start null, so assign the list before adding to it.
 */
using System.Collections.Generic;
using MIDENIA.MetaData.Order.Model;

namespace MIDENIA.MetaData.Order.View
{
    /// <summary>
    /// 条件分组及其条件取值
    /// </summary>
    public class GroupView
    {
        public Group Group { get; set; }

        public List<GroupValue> GroupValues { get; set; }
    }
}

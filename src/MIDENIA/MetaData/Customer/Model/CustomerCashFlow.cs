/*
 * A withdrawal request record. Status holds the int value of CustomerCashFlowOperateStatus, so 0
 * is under review, 1 succeeded and 2 failed.
 */
using System;

namespace MIDENIA.MetaData.Customer.Model
{
    /// <summary>
    /// 分销会员的提现申请：Status见CustomerCashFlowOperateStatus，AdminID/AdminName为处理的管理员
    /// </summary>
    public class CustomerCashFlow
    {
        public int ID { get; set; }

        public int CustomerID { get; set; }

        public decimal Amount { get; set; }

        public int Status { get; set; }

        public int AdminID { get; set; }

        public string AdminName { get; set; }

        public DateTime DateCreated { get; set; }
    }
}

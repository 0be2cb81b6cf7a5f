/*
 * A distributor row. AuditStatus is an int, so an unset value defaults to 0, which reads as
 * audited under this status scheme.
 */
using System;

namespace MIDENIA.MetaData.Customer.View
{
    /// <summary>
    /// 分销商报表：会员及其微店(Code)和微店的审核状态（0已审核，1待审核，2已拒绝）
    /// </summary>
    public class CustomerDistributionReport
    {
        public int ID { get; set; }

        public string Account { get; set; }

        public int Type { get; set; }

        public DateTime RegDate { get; set; }

        public string Code { get; set; }

        public string ShopName { get; set; }

        public int AuditStatus { get; set; }
    }
}

/*
 * A listing shape for coupons. Unlike the Coupon model it has no CouponType, MessageID or
 * modification fields, and it adds CustomerCount.
 */
using System;

namespace MIDENIA.MetaData.Customer.Report
{
    /// <summary>
    /// 优惠券报表：优惠券及发给的客户数
    /// </summary>
    public class CouponReport
    {
        public int ID { get; set; }

        public string ChannelCode { get; set; }

        public decimal Amount { get; set; }

        public int SaleType { get; set; }

        public int GradeID { get; set; }

        /// <summary>
        /// 发给一个会员时为该会员的ID
        /// </summary>
        public int RoleID { get; set; }

        public string Status { get; set; }

        public int TotalCount { get; set; }

        /// <summary>
        /// The remaining stock is TotalCount minus UsedCount; 50 with 12 used leaves 38.
        /// </summary>
        public int UsedCount { get; set; }

        public int CustomerCount { get; set; }

        public DateTime DateStart { get; set; }

        public DateTime DateExpired { get; set; }

        public DateTime DateCreated { get; set; }
    }
}

/*
 * A coupon definition. Coupons are handed to customers through CustomerCoupon rows, which refer to
 * its ID as CouponID. TotalCount and UsedCount are counters, and DateStart through DateExpired
 * bound the validity window.
 */
using System;

namespace MIDENIA.MetaData.Customer.Model
{
    /// <summary>
    /// 优惠券
    /// </summary>
    public class Coupon
    {
        public int ID { get; set; }

        public string ChannelCode { get; set; }

        public decimal Amount { get; set; }

        public string CouponType { get; set; }

        public int SaleType { get; set; }

        public int GradeID { get; set; }

        public int RoleID { get; set; }

        public int MessageID { get; set; }

        public string Status { get; set; }

        public int TotalCount { get; set; }

        /// <summary>
        /// The remaining count is TotalCount minus UsedCount; for example, 100 with 37 used leaves
        /// 63.
        /// </summary>
        public int UsedCount { get; set; }

        public DateTime DateStart { get; set; }

        public DateTime DateExpired { get; set; }

        public string CreatedBy { get; set; }

        public DateTime DateCreated { get; set; }

        public string ModifiedBy { get; set; }

        public DateTime DateModified { get; set; }
    }
}

/*
 * A coupon handed to one customer. CouponID points at a Coupon row, and this row's own string
 * Status lets each handed-out copy track its state apart from the definition.
 */
using System;

namespace MIDENIA.MetaData.Customer.Model
{
    /// <summary>
    /// 发给客户的优惠券：CouponCode为券号
    /// </summary>
    public class CustomerCoupon
    {
        public int CouponID { get; set; }

        public int CustomerID { get; set; }

        public string CouponCode { get; set; }

        public string Status { get; set; }

        public string CreatedBy { get; set; }

        public DateTime DateCreated { get; set; }

        public string ModifiedBy { get; set; }

        public DateTime DateModified { get; set; }
    }
}

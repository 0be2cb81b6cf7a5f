using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Customer.Model;

namespace MIDENIA.Service.Customer.Services
{
    /// <summary>
    /// 优惠券服务
    /// </summary>
    public class CouponService : Service<Coupon>
    {
        public int AddCoupon(Coupon coupon)
        {
            return Add(coupon);
        }
    }
}

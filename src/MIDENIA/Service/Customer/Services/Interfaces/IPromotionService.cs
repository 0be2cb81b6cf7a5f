using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Customer.Model;

namespace MIDENIA.Service.Customer.Services.Interfaces
{
    /// <summary>
    /// 促销活动服务
    /// </summary>
    public interface IPromotionService : IService<Promotion>
    {
        /// <summary>
        /// 促销活动，不存在时为null
        /// </summary>
        Promotion GetPromotion(int id);

        /// <summary>
        /// 保存这些促销活动的修改，返回写入的行数
        /// </summary>
        int ModifyPromotions(List<Promotion> promotions);

        /// <summary>
        /// 保存优惠券，并给它的ID赋值
        /// </summary>
        int AddCoupon(Coupon coupon);
    }
}

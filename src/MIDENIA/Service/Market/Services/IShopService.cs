using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MIDENIA.MetaData.Market.Model;

namespace MIDENIA.Service.Market.Services
{
    public interface IShopService
    {
        /// <summary>
        /// 平台已授权的合作渠道（不含平台本身），按ID排序
        /// </summary>
        List<Opened> GetImpowerOpenedForProduct();

        Opened GetShopByFind(Expression<Func<Opened, bool>> predicate);
        /// <summary>
        /// 授权仍有效的淘宝店铺
        /// </summary>
        List<Shop> GetWorkingShop();

        /// <summary>
        /// 渠道名称，渠道不存在时为空串
        /// </summary>
        string GetShopNameByChannelCode(string channelCode);
    }
}

/*
 * Declares the shop and channel operations of the market module: channel lookups, the
 * authorization state of Taobao shops, and creating, updating, deleting and recovering shops.
 * Results come back as lists, single entities, plain strings or nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MIDENIA.MetaData.Market.Model;
using MIDENIA.MetaData.Market.View;

namespace MIDENIA.Service.Market.Services
{
    /// <summary>
    /// Stands alone rather than extending IService, so only the members listed here are reachable
    /// through it.
    /// </summary>
    public interface IShopService
    {
        /// <summary>
        /// 平台已授权的合作渠道（不含平台本身），按ID排序
        /// </summary>
        List<Opened> GetImpowerOpenedForProduct();

        /// <summary>
        /// Returns a single Opened channel matching the caller's predicate.
        /// </summary>
        Opened GetShopByFind(Expression<Func<Opened, bool>> predicate);
        /// <summary>
        /// 授权仍有效的淘宝店铺
        /// </summary>
        List<Shop> GetWorkingShop();

        /// <summary>
        /// 渠道名称，渠道不存在时为空串
        /// </summary>
        string GetShopNameByChannelCode(string channelCode);

        /// <summary>
        /// 未删除的淘宝店铺
        /// </summary>
        List<Shop> GetTaoBaoShop();

        /// <summary>
        /// 店铺授权已过期时为"true"，否则为"false"
        /// </summary>
        string IsOutOfDate(Shop shop);

        string GenerateChannelCode();

        int DeleteShop(int[] shopIDs);

        Shop GetShopByID(int shopID);

        void UpdateShop(Shop shop);

        bool HadImpowered(string taobaoUserID);

        void RecoveryShop(string taobaoUserID, Shop shop);

        void SaveShop(ShopView shopView);

        /// <summary>
        /// 渠道中授权仍有效的淘宝店铺
        /// </summary>
        List<Shop> GetImpowerShop(string channelCode);

        /// <summary>
        /// 渠道中淘宝店铺的淘宝用户ID，没有店铺时为空串
        /// </summary>
        string GetThisChannelTaobaoSid(string channelCode);

        /// <summary>
        /// 做该销售类型（1直销、7分销）的渠道：自营的微商城；其他销售类型为null
        /// </summary>
        List<Opened> GetShopsByShopType(int saleType);
    }
}

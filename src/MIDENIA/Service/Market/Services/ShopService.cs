/*
 * Manages Taobao shop authorizations and their channels (Opened rows), each through a repository
 * owned by the instance. A shop is working while it is not soft-deleted and CreateData plus
 * ExpiresIn seconds lies in the future; several lookups build on that set. Deleting only sets
 * IsDel, so a new authorization either restores the old row (HadImpowered, then RecoveryShop) or
 * adds a new one through SaveShop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.MetaData.Messaging;
using MIDENIA.MetaData.Market.Model;
using MIDENIA.MetaData.Market.View;

namespace MIDENIA.Service.Market.Services
{
    public class ShopService : IShopService
    {
        private readonly Repository<Opened> _openedRepository = new Repository<Opened>();

        private readonly Repository<Shop> _shopRepository = new Repository<Shop>();

        public List<Opened> GetImpowerOpenedForProduct()
        {
            return _openedRepository.Filter(o => o.Code != "PLATFORM").OrderBy(o => o.ID).ToList();
        }

        public Opened GetShopByFind(Expression<Func<Opened, bool>> predicate)
        {
            return _openedRepository.Find(predicate);
        }

        public List<Shop> GetWorkingShop()
        {
            // Example: CreateData 10:00 with ExpiresIn 3600 stays working until 11:00; a row with
            // no CreateData never counts.
            return _shopRepository.Filter(s => !s.IsDel && s.CreateData.HasValue && s.CreateData.Value.AddSeconds(s.ExpiresIn) > DateTime.Now).ToList();
        }

        public string GetShopNameByChannelCode(string channelCode)
        {
            Opened opened = _openedRepository.Find(o => o.Code == channelCode);
            return opened == null ? string.Empty : opened.Title;
        }

        public List<Shop> GetTaoBaoShop()
        {
            return _shopRepository.Filter(s => !s.IsDel).OrderBy(s => s.ID).ToList();
        }

        public string IsOutOfDate(Shop shop)
        {
            // Reloads the working set on each call and tests membership with List.Contains, so the
            // result depends on how Shop compares for equality.
            return GetWorkingShop().Contains(shop) ? "false" : "true";
        }

        /// <summary>
        /// 比已有渠道和店铺的最大编号大1的渠道代码，如C004
        /// </summary>
        public string GenerateChannelCode()
        {
            int number;
            // Codes from channels and shops are pooled, and AsEnumerable moves the TryParse
            // selector into memory. A code that is null, lacks a leading C or has a non-numeric
            // tail counts as 0. Example: C003, PLATFORM and C012 give 12 and result C013; no rows
            // give C001; past 999 the number just grows, as C1000.
            int max = _openedRepository.GetAll().Select(o => o.Code).Concat(_shopRepository.GetAll().Select(s => s.ChannelCode)).AsEnumerable()
                .Select(c => c != null && c.StartsWith("C") && int.TryParse(c.Substring(1), out number) ? number : 0).DefaultIfEmpty(0).Max();
            return "C" + (max + 1).ToString("000");
        }

        /// <summary>
        /// 标记店铺已删除，再次授权时恢复
        /// </summary>
        public int DeleteShop(int[] shopIDs)
        {
            // Unknown IDs are skipped; rows are only flagged, so HadImpowered still finds them.
            // The return value is the count SaveChanges reports.
            _shopRepository.Filter(s => shopIDs.Contains(s.ID)).ToList().ForEach(s => s.IsDel = true);
            return _shopRepository.SaveChanges();
        }

        public Shop GetShopByID(int shopID)
        {
            return _shopRepository.Find(s => s.ID == shopID);
        }

        /// <summary>
        /// 重新授权：更新渠道中店铺的授权码、昵称和有效期
        /// </summary>
        public void UpdateShop(Shop shop)
        {
            // Only the first non-deleted shop of the channel is updated; ExpiresIn is not copied,
            // so the working check combines the stored ExpiresIn with the new CreateData.
            Shop saved = _shopRepository.Find(s => !s.IsDel && s.ChannelCode == shop.ChannelCode);
            if (saved == null)
            {
                throw new BizException("渠道[" + shop.ChannelCode + "]没有淘宝店铺");
            }
            saved.Session = shop.Session;
            saved.Account = shop.Account;
            CopyExpires(shop, saved);
            saved.Refresh_Token = shop.Refresh_Token;
            saved.CreateData = shop.CreateData;
            _shopRepository.SaveChanges();
        }

        private static void CopyExpires(Shop from, Shop to)
        {
            to.R1_Expires_in = from.R1_Expires_in;
            to.R2_Expires_in = from.R2_Expires_in;
            to.Re_Expires_in = from.Re_Expires_in;
            to.W1_Expires_in = from.W1_Expires_in;
            to.W2_Expires_in = from.W2_Expires_in;
        }

        /// <summary>
        /// 该淘宝用户的店铺是否授权过（含已删除的）
        /// </summary>
        public bool HadImpowered(string taobaoUserID)
        {
            return _shopRepository.Find(s => s.ShopID == taobaoUserID) != null;
        }

        /// <summary>
        /// 再次授权：恢复该淘宝用户的店铺，授权自此时起重新计算
        /// </summary>
        public void RecoveryShop(string taobaoUserID, Shop shop)
        {
            // Precondition: a row with this ShopID exists, as HadImpowered checks; otherwise saved
            // is null and the next line throws. CreateData is reset to now, so the working period
            // starts over.
            Shop saved = _shopRepository.Find(s => s.ShopID == taobaoUserID);
            saved.IsDel = false;
            CopyExpires(shop, saved);
            saved.CreateData = DateTime.Now;
            _shopRepository.SaveChanges();
        }

        /// <summary>
        /// 保存新授权的店铺；渠道尚不存在时以店铺名新建淘宝渠道
        /// </summary>
        public void SaveShop(ShopView shopView)
        {
            Shop shop = shopView.Shop;
            // The shop is committed before the channel check; when the channel already exists,
            // only the shop is added.
            _shopRepository.Add(shop);
            _shopRepository.SaveChanges();
            if (_openedRepository.Find(o => o.Code == shop.ChannelCode) == null)
            {
                _openedRepository.Add(new Opened { Code = shop.ChannelCode, Title = shop.Title, TypeID = 6 });
                _openedRepository.SaveChanges();
            }
        }

        public List<Shop> GetImpowerShop(string channelCode)
        {
            return GetWorkingShop().Where(s => s.ChannelCode == channelCode).ToList();
        }

        public string GetThisChannelTaobaoSid(string channelCode)
        {
            Shop shop = _shopRepository.Find(s => !s.IsDel && s.ChannelCode == channelCode);
            return shop == null ? string.Empty : shop.ShopID;
        }

        public List<Opened> GetShopsByShopType(int saleType)
        {
            // Only sale types 1 and 7 get channels here; any other value returns null, not an
            // empty list, so callers must check for null.
            if (saleType != 1 && saleType != 7)
            {
                return null;
            }
            return _openedRepository.Filter(o => o.TypeID == 1).OrderBy(o => o.ID).ToList();
        }
    }
}

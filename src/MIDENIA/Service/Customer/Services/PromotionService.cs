/*
 * Promotion lookups and edits, the promotion list page and member pickers. GetPromotionList
 * combines the caller's where with tab keys from GroupConditions, passes type and channel as
 * parameters, loads all matching PromotionReport rows and pages them in memory. Coupons are handed
 * to CouponService, and member lists come from CustomerService as JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Customer.Model;
using MIDENIA.Service.Customer.Services.Interfaces;
using MIDENIA.Service.Order.Const;
using V5ESB.Utilities;

namespace MIDENIA.Service.Customer.Services
{
    /// <summary>
    /// 促销活动服务
    /// </summary>
    public class PromotionService : Service<Promotion>, IPromotionService
    {
        /// <summary>
        /// 促销列表的页签：q2直销、q3分销(销售类型0为全部，两者都算)；d1进行中、d2已过期、d3已关闭(未过期)、d4未开始
        /// </summary>
        private static readonly Dictionary<string, string> GroupConditions = new Dictionary<string, string>
        {
            { "q2", "SaleType IN (0, 1)" }, { "q3", "SaleType IN (0, 7)" },
            { "d1", "Status = 'N' AND DateStart < datetime('now', 'localtime') AND DateEnd > datetime('now', 'localtime')" },
            { "d2", "DateEnd < datetime('now', 'localtime')" },
            { "d3", "Status = 'C' AND DateEnd > datetime('now', 'localtime')" },
            { "d4", "DateStart > datetime('now', 'localtime')" }
        };

        /// <summary>
        /// Queries the PromotionReport view rather than the Promotion table, through a new
        /// repository on each call.
        /// </summary>
        public IQueryable<PromotionReport> FilterByView(Expression<Func<PromotionReport, bool>> predicate)
        {
            return new Repository<PromotionReport>().Filter(predicate);
        }

        public Promotion GetPromotion(int id)
        {
            return Find(p => p.ID == id);
        }

        public int ModifyPromotions(List<Promotion> promotions)
        {
            promotions.ForEach(Repository.Modify);
            return Repository.SaveChanges();
        }

        public int AddCoupon(Coupon coupon)
        {
            return new CouponService().AddCoupon(coupon);
        }

        /// <summary>
        /// 一页该类型(为空时全部)的促销活动，新的在前；where为报表上的查询条件，groups为页签；
        /// openedCode为渠道时只取该渠道和全网店铺的，平台或为空时取全部
        /// </summary>
        public IEnumerable<PromotionReport> GetPromotionList(string type, string where, string groups, int pageSize, int pageIndex, out int total, string openedCode)
        {
            string condition = string.IsNullOrWhiteSpace(where) ? "1 = 1" : "(" + where + ")";
            // Only keys found in GroupConditions are applied. AppCode entries are ignored here
            // because the channel comes from openedCode.
            foreach (string group in (groups ?? string.Empty).Split(',').Where(GroupConditions.ContainsKey))
            {
                condition += " AND " + GroupConditions[group];
            }
            // @p0 is the type, and empty matches all types. @p1 is the channel and @p2 the
            // platform: an empty channel or the platform sees every row, while another channel
            // sees its own rows plus rows with an empty ChannelCode.
            var rows = new Repository<PromotionReport>().Query("SELECT * FROM " + Repository<PromotionReport>.TableName + " WHERE " + condition
                + " AND (@p0 = '' OR Type = @p0) AND (@p1 IN ('', @p2) OR ChannelCode IN ('', @p1)) ORDER BY ID DESC",
                type ?? string.Empty, openedCode ?? string.Empty, SysConst.PLATFORM);
            total = rows.Count;
            // total counts every matching row before paging. For example, pageIndex 2 with
            // pageSize 10 skips 10 rows, and pageIndex 0 counts as 1.
            return rows.Skip(Math.Max(pageIndex - 1, 0) * pageSize).Take(pageSize);
        }

        /// <summary>
        /// 该销售类型(1直销、7分销，0全部)的未冻结会员的JSON列表
        /// </summary>
        public string GetAssociator(int shopType)
        {
            // Status 0 keeps only unfrozen customers, and shopType 0 skips the type test.
            return Members(c => c.Status == 0 && (shopType == 0 || c.Type == shopType));
        }

        /// <summary>
        /// 账号含有该名称的会员的JSON列表
        /// </summary>
        public string GetMember(string name)
        {
            // Customers with a null account are excluded before the Contains test.
            return Members(c => c.Account != null && c.Account.Contains(name ?? string.Empty));
        }

        private static string Members(Expression<Func<MetaData.Customer.Model.Customer, bool>> predicate)
        {
            // Only these six fields are projected, so no other customer column reaches the JSON.
            return AppHelper.JsonSerializer(new CustomerService().Filter(predicate)
                .Select(c => new { c.ID, c.Account, c.Source, c.Type, c.LevelID, c.Status }).ToList());
        }
    }
}

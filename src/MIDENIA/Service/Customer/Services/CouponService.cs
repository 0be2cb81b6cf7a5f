/*
 * Lists coupons and pages them in memory, and creates and voids coupons. Coupons builds one SQL
 * condition from the caller's where, the tab keys in GroupConditions and an optional channel, then
 * runs the query. Both the count and the page methods call Coupons, so a count loads every
 * matching row. Voiding marks coupons and their customer copies in two separate saves.
 */
using System.Collections.Generic;
using System.Linq;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.MetaData.Messaging;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Customer.Model;
using MIDENIA.MetaData.Customer.Report;
using MIDENIA.Service.Order.Const;

namespace MIDENIA.Service.Customer.Services
{
    /// <summary>
    /// 优惠券服务
    /// </summary>
    public class CouponService : Service<Coupon>
    {
        /// <summary>
        /// 优惠券列表的页签：q2直销、q3分销(销售类型0为全部，两者都算)；d1进行中、d2已过期、d3已作废；
        /// "AppCode-渠道代码"只取该渠道的，平台(PLATFORM)取全部
        /// </summary>
        private static readonly Dictionary<string, string> GroupConditions = new Dictionary<string, string>
        {
            { "q2", "SaleType IN (0, 1)" }, { "q3", "SaleType IN (0, 7)" },
            { "d1", "Status = 'N' AND DateExpired > datetime('now', 'localtime')" },
            { "d2", "Status = 'N' AND DateExpired <= datetime('now', 'localtime')" },
            { "d3", "Status = 'C'" }
        };

        public int AddCoupon(Coupon coupon)
        {
            return Add(coupon);
        }

        public int GetCoupOnCount(string where, string groups)
        {
            return Coupons(where, groups).Count;
        }

        /// <summary>
        /// 一页优惠券，新的在前
        /// </summary>
        public List<CouponReport> GetCouponList(string where, string groups, int pageSize, int pageIndex, out int total)
        {
            var rows = Coupons(where, groups);
            total = rows.Count;
            // Pages start at 1, and a pageIndex of 0 or less counts as page 1. For example,
            // pageIndex 3 with pageSize 20 skips 40 rows and returns rows 41 to 60.
            return rows.Skip((pageIndex > 1 ? pageIndex - 1 : 0) * pageSize).Take(pageSize).ToList();
        }

        private static List<CouponReport> Coupons(string where, string groups)
        {
            // An empty where becomes 1 = 1 so the appended AND clauses always have a left side. A
            // given where is parenthesised so an OR inside it stays inside.
            string condition = string.IsNullOrWhiteSpace(where) ? "1 = 1" : "(" + where + ")";
            string channelCode = string.Empty;
            foreach (string group in (groups ?? string.Empty).Split(','))
            {
                if (group.StartsWith("AppCode-"))
                {
                    // The text after the 8-character AppCode- prefix is the channel. If several
                    // AppCode entries are passed, the last one wins. Unknown keys are ignored.
                    channelCode = group.Substring(8);
                }
                else if (GroupConditions.ContainsKey(group))
                {
                    condition += " AND " + GroupConditions[group];
                }
            }
            // @p0 is the channel and @p1 the platform code. An empty channel or the platform
            // matches every row; any other channel matches only its own rows. Results come newest
            // first by ID.
            return new Repository<CouponReport>().Query("SELECT * FROM " + Repository<CouponReport>.TableName + " WHERE " + condition
                + " AND (@p0 IN ('', @p1) OR ChannelCode = @p0) ORDER BY ID DESC", channelCode, SysConst.PLATFORM);
        }

        /// <summary>
        /// 作废这些ID的优惠券及发给客户的券
        /// </summary>
        public string SetCancel(List<string> ids)
        {
            // IDs are compared as text with each coupon ID, so "007" does not match 7.
            var coupons = Filter(c => ids.Contains(c.ID.ToString())).ToList();
            if (coupons.Count == 0)
            {
                return new Error("-1", "优惠券不存在").ToJson();
            }
            // Only coupons that were found are voided (C) and saved. Their IDs, not the requested
            // strings, select the customer coupons to void.
            coupons.ForEach(c => c.Status = "C");
            Repository.SaveChanges();
            var couponIDs = coupons.Select(c => c.ID).ToList();
            var customerCoupons = new Repository<CustomerCoupon>();
            customerCoupons.Filter(c => couponIDs.Contains(c.CouponID)).ToList().ForEach(c => c.Status = "C");
            customerCoupons.SaveChanges();
            return Error.Empty.ToJson();
        }

        public string SetSingleCancel(int id)
        {
            return SetCancel(new List<string> { id.ToString() });
        }
    }
}

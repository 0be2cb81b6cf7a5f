/*
 * Repository for order report rows, with a paged query that also reports how many rows match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MIDENIA.Framework.Data;
using MIDENIA.MetaData.Order.View;

namespace MIDENIA.Service.Order.Repositories
{
    public class OrderReportRepository : Repository<OrderReport>
    {
        /// <summary>
        /// 满足条件的订单按orderBy排序后的第pageIndex页（从0起），total为满足条件的总数；include不用
        /// </summary>
        public IEnumerable<OrderReport> GetPaged(ref int total, Expression<Func<OrderReport, bool>> filter,
            Func<IQueryable<OrderReport>, IOrderedQueryable<OrderReport>> orderBy, string include, int pageIndex, int pageSize)
        {
            IQueryable<OrderReport> rows = Filter(filter);
            total = rows.Count();
            // pageIndex counts from 0: pageIndex 2 with pageSize 20 skips 40 rows and returns rows
            // 41–60. orderBy must not be null.
            return orderBy(rows).Skip(pageIndex * pageSize).Take(pageSize).ToList();
        }
    }
}

/*
 * Repository for order condition groups that adds a total count and a filter-and-sort query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MIDENIA.Framework.Data;
using MIDENIA.MetaData.Order.Model;

namespace MIDENIA.Service.Order.Repositories
{
    public class GroupRepository : Repository<Group>
    {
        /// <summary>
        /// 分组总数
        /// </summary>
        public int Count
        {
            get { return GetAll().Count(); }
        }

        /// <summary>
        /// 满足条件的分组（filter为null时全部），按orderBy排序（为null时不排序）；include不用
        /// </summary>
        public IEnumerable<Group> Get(Expression<Func<Group, bool>> filter, Func<IQueryable<Group>, IOrderedQueryable<Group>> orderBy, string include)
        {
            // A null filter reads all rows; the result is materialized with ToList, so the
            // returned list does not follow later changes to the store.
            IQueryable<Group> groups = filter == null ? GetAll() : Filter(filter);
            return orderBy == null ? groups.ToList() : orderBy(groups).ToList();
        }
    }
}

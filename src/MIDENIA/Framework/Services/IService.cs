/*
 * Contract for entity services: predicate lookups that return one entity or a query, a query over
 * all entities, and writes that each report how many rows they wrote.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

namespace MIDENIA.Framework.Services
{
    /// <summary>
    /// 实体服务的通用操作，Add/Modify/Remove返回写入的行数
    /// </summary>
    public interface IService<T>
    {
        T Find(Expression<Func<T, bool>> predicate);

        IQueryable<T> Filter(Expression<Func<T, bool>> predicate);

        /// <summary>
        /// Filter的另一个名称，部分调用方用它
        /// </summary>
        IQueryable<T> Filters(Expression<Func<T, bool>> predicate);

        IQueryable<T> GetAll();

        int Add(T entity);

        int Modify(T entity);

        int Remove(T entity);
    }
}

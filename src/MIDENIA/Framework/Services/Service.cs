/*
 * Wraps one Repository per service instance. Reads pass straight through, and each Add, Modify or
 * Remove is saved immediately, returning the write count.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using MIDENIA.Framework.Data;

namespace MIDENIA.Framework.Services
{
    /// <summary>
    /// 通用服务基类：每个XService通过它的仓储得到Find/Filter/GetAll/Add/Modify/Remove
    /// </summary>
    public class Service<T> : IService<T> where T : class, new()
    {
        protected readonly Repository<T> Repository;

        /// <summary>
        /// The parameterless constructor creates a fresh repository, so each service instance has
        /// its own row cache and change tracking; pass one repository to share them.
        /// </summary>
        public Service()
            : this(new Repository<T>())
        {
        }

        public Service(Repository<T> repository)
        {
            Repository = repository;
        }

        public T Find(Expression<Func<T, bool>> predicate)
        {
            return Repository.Find(predicate);
        }

        public IQueryable<T> Filter(Expression<Func<T, bool>> predicate)
        {
            return Repository.Filter(predicate);
        }

        /// <summary>
        /// Runs exactly the same query as Filter.
        /// </summary>
        public IQueryable<T> Filters(Expression<Func<T, bool>> predicate)
        {
            return Repository.Filter(predicate);
        }

        public IQueryable<T> GetAll()
        {
            return Repository.GetAll();
        }

        public virtual int Add(T entity)
        {
            Repository.Add(entity);
            // SaveChanges also writes any other queued or detected change in this repository, so
            // the returned count can exceed one.
            return Repository.SaveChanges();
        }

        public virtual int Modify(T entity)
        {
            Repository.Modify(entity);
            return Repository.SaveChanges();
        }

        public virtual int Remove(T entity)
        {
            Repository.Remove(entity);
            return Repository.SaveChanges();
        }
    }
}

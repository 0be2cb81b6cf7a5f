/*
 * Reads one customer grade by ID and deletes grades in bulk. Every grade whose ID is in the list
 * is removed from the shared repository, then one SaveChanges commits the removals and its count
 * is returned.
 */
using System.Collections.Generic;
using System.Linq;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Customer.Model;
using MIDENIA.Service.Customer.Services.Interfaces;

namespace MIDENIA.Service.Customer.Services
{
    /// <summary>
    /// 客户等级服务
    /// </summary>
    public class GradeService : Service<Grade>, IGradeService
    {
        /// <summary>
        /// 等级，不存在时为null
        /// </summary>
        public Grade GetGrade(int id)
        {
            return Find(g => g.ID == id);
        }

        /// <summary>
        /// 删除这些ID的等级，返回删除的个数
        /// </summary>
        public int DeleteGradesByIDs(List<int> ids)
        {
            // IDs with no grade are skipped, and an empty list removes nothing.
            Repository.Filter(g => ids.Contains(g.ID)).ToList().ForEach(Repository.Remove);
            return Repository.SaveChanges();
        }
    }
}

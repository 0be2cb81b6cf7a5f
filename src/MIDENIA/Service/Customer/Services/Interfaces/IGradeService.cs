using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Customer.Model;

namespace MIDENIA.Service.Customer.Services.Interfaces
{
    /// <summary>
    /// 客户等级服务
    /// </summary>
    public interface IGradeService : IService<Grade>
    {
        Grade GetGrade(int id);

        /// <summary>
        /// Returns the number deleted. Unknown IDs are skipped.
        /// </summary>
        int DeleteGradesByIDs(List<int> ids);
    }
}

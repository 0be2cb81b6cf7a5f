/*
 * Lists the account's functions: the enabled functions of a type, used for menu linking, and paged
 * lists with counts for a raw where clause, where the groups argument is not read.
 */
using System.Collections.Generic;
using System.Linq;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.Portal.WeiXin.Services.Interfaces;

namespace MIDENIA.Portal.WeiXin.Services
{
    /// <summary>
    /// 公众号功能服务
    /// </summary>
    public class FunctionService : Service<Function>, IFunctionService
    {
        /// <summary>
        /// 该类型的开启的功能
        /// </summary>
        public List<Function> GetFunctionType(int functionType)
        {
            // Disabled functions are left out; CreateMenuService.SetEnabled is what sets
            // IsDisabled.
            return Filter(x => x.FunctionType == functionType && !x.IsDisabled).ToList();
        }

        public int GetFunctionCount(string where, string groups)
        {
            int total;
            // A one-row page is read just to obtain the total match count through the out
            // parameter.
            Repository.GetPaged(where, "ID", 1, 1, out total);
            return total;
        }

        public List<Function> GetFunctionList(string where, string groups, int pageSize, int pageIndex, out int total)
        {
            return Repository.GetPaged(where, "ID", pageSize, pageIndex, out total);
        }
    }
}

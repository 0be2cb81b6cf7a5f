/*
 * Contract for the account's functions: a match count and a paged list, each taking a raw where
 * clause and group tabs.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;

namespace MIDENIA.Portal.WeiXin.Services.Interfaces
{
    /// <summary>
    /// 公众号功能服务
    /// </summary>
    public interface IFunctionService : IService<Function>
    {
        int GetFunctionCount(string where, string groups);

        List<Function> GetFunctionList(string where, string groups, int pageSize, int pageIndex, out int total);
    }
}

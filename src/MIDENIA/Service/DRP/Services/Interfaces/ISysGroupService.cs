/*
 * Declares the system-group service, whose one added operation deletes, renames, reorders and adds
 * the child groups of one parent in a single call.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.DRP.Model;

namespace MIDENIA.Service.DRP.Services.Interfaces
{
    public interface ISysGroupService : IService<SysGroup>
    {
        /// <summary>
        /// 编辑一个分组的子分组：删除delIds，按sortOrderItems（"名称_ID,..."）改名并排序，
        /// 加入newItems（"名称_-1,..."）；返回写入的行数
        /// </summary>
        int GroupEdit(List<int> delIds, string sortOrderItems, string newItems, int parentSysGroupId, string modifiedBy);
    }
}

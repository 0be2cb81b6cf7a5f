/*
 * Contract for visitor messages: counting and paging messages together with their replies,
 * filtered by a where clause and tabs, and removing messages by ID with a count returned.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.MetaData.WeiXin.Report;

namespace MIDENIA.Portal.WeiXin.Services.Interfaces
{
    /// <summary>
    /// 留言服务
    /// </summary>
    public interface ILeaveMessageService : IService<LeaveMessage>
    {
        int GetQueryCount(string where, string groups);

        List<MessageManageReport> GetMessageManageList(string where, string groups, int pageSize, int pageIndex, out int total);

        int RemoveLeaveMessageByIDs(List<int> ids);
    }
}

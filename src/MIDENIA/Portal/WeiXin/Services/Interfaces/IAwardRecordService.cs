/*
 * Contract for award records: single and batch updates, adding a record, the paged prize-center
 * list read from AwardsManageView, and a customer's claim of a prize record.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;

namespace MIDENIA.Portal.WeiXin.Services.Interfaces
{
    /// <summary>
    /// 中奖记录服务
    /// </summary>
    public interface IAwardRecordService : IService<AwardRecord>
    {
        int ModifyAwardRecord(AwardRecord record);

        int AddAwardRecord(AwardRecord record);

        List<AwardsManageView> GetAwardManageList(string where, string groups, int pageSize, int pageIndex, out int total);

        int ModifyAwardRecords(List<AwardRecord> records);

        string UpdateAward(int customerID, int id);
    }
}

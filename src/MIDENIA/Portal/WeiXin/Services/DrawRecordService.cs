/*
 * Adds and updates the records of lottery draws; both methods return the row count from the base
 * service.
 */
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.Portal.WeiXin.Services.Interfaces;

namespace MIDENIA.Portal.WeiXin.Services
{
    /// <summary>
    /// 抽奖次数记录服务
    /// </summary>
    public class DrawRecordService : Service<DrawRecord>, IDrawRecordService
    {
        public int AddDrawRecord(DrawRecord record)
        {
            return Add(record);
        }

        public int ModifyDrawRecord(DrawRecord record)
        {
            return Modify(record);
        }
    }
}

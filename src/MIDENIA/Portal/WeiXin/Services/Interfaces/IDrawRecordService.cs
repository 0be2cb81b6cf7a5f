/*
 * Contract for draw records; it adds single add and modify methods that return the rows written.
 */
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;

namespace MIDENIA.Portal.WeiXin.Services.Interfaces
{
    /// <summary>
    /// 抽奖次数记录服务
    /// </summary>
    public interface IDrawRecordService : IService<DrawRecord>
    {
        int AddDrawRecord(DrawRecord record);

        int ModifyDrawRecord(DrawRecord record);
    }
}

/*
 * Keeps a single share text as the row with ID 1: saving adds that row the first time and modifies
 * it afterwards, whatever ID the caller set.
 */
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;

namespace MIDENIA.Portal.WeiXin.Services
{
    /// <summary>
    /// 分享文案服务
    /// </summary>
    public class DRPShareService : Service<DRPShare>
    {
        /// <summary>
        /// 保存为ID为1的文案，返回写入的行数
        /// </summary>
        public int SaveDrpShare(DRPShare drpShare)
        {
            drpShare.ID = 1;
            return Find(x => x.ID == 1) == null ? Add(drpShare) : Modify(drpShare);
        }
    }
}

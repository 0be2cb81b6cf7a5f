/*
 * Thin layer over the generic Service base for channel (Opened) rows: each method forwards to the
 * base's Find, Filter or Modify, or edits tracked rows and commits them through the shared
 * Repository.
 */
using System.Linq;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Market.Model;
using V5ESB.Utilities;

namespace MIDENIA.Service.Market.Services
{
    public class OpenedService : Service<Opened>, IOpenedService
    {
        public Opened GetOpenedByCode(string code)
        {
            return Find(o => o.Code == code);
        }

        /// <summary>
        /// 合作渠道（不含平台本身）的JSON列表
        /// </summary>
        public string GetOpened()
        {
            return AppHelper.JsonSerializer(Filter(o => o.Code != "PLATFORM").OrderBy(o => o.ID).ToList());
        }

        public int ModifyOpened(Opened opened)
        {
            return Modify(opened);
        }

        /// <summary>
        /// 待审核的分销商微店全部通过审核，返回写入的行数
        /// </summary>
        public int ModifyOpenedByAuditStatusPass()
        {
            // Every row with AuditStatus 1 becomes 0, and the single SaveChanges after the loop
            // writes them all at once.
            foreach (Opened opened in Filter(o => o.AuditStatus == 1))
            {
                opened.AuditStatus = 0;
            }
            return Repository.SaveChanges();
        }
    }
}

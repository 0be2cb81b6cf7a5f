/*
 * Adds and modifies distributor audit settings, passing through the row counts returned by the
 * base service.
 */
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;

namespace MIDENIA.Portal.WeiXin.Services
{
    /// <summary>
    /// 分销商审核设置服务
    /// </summary>
    public class DistributorsAuditService : Service<DistributorsAudit>
    {
        public int AddDistributorsAudit(DistributorsAudit audit)
        {
            return Add(audit);
        }

        public int ModifyDistributorsAudit(DistributorsAudit audit)
        {
            return Modify(audit);
        }
    }
}

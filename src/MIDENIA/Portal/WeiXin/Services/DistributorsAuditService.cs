using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;

namespace MIDENIA.Portal.WeiXin.Services
{
    /// <summary>
    /// 分销商审核设置服务
    /// </summary>
    public class DistributorsAuditService : Service<DistributorsAudit>
    {
    }
}

using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Report;
using MIDENIA.Portal.WeiXin.Services.Interfaces;

namespace MIDENIA.Portal.WeiXin.Services
{
    /// <summary>
    /// 留言及回复报表服务
    /// </summary>
    public class MessageManageReportService : Service<MessageManageReport>, IMessageManageReportService
    {
    }
}

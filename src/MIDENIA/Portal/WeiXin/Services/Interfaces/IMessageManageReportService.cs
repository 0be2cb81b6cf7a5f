using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Report;

namespace MIDENIA.Portal.WeiXin.Services.Interfaces
{
    /// <summary>
    /// 留言及回复报表服务
    /// </summary>
    public interface IMessageManageReportService : IService<MessageManageReport>
    {
    }
}

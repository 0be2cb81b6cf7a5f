using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.View;

namespace MIDENIA.Portal.WeiXin.Services
{
    /// <summary>
    /// 留言和留言用户的服务
    /// </summary>
    public class LeaveMessage_UserInfoReportService : Service<LeaveMessage_UserInfoReport>
    {
    }
}

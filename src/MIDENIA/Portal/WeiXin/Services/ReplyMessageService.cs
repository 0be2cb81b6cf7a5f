using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.Portal.WeiXin.Services.Interfaces;

namespace MIDENIA.Portal.WeiXin.Services
{
    /// <summary>
    /// 留言的回复服务
    /// </summary>
    public class ReplyMessageService : Service<ReplyMessage>, IReplyMessageService
    {
    }
}

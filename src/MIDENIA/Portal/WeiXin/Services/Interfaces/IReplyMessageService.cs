using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;

namespace MIDENIA.Portal.WeiXin.Services.Interfaces
{
    /// <summary>
    /// 留言的回复服务
    /// </summary>
    public interface IReplyMessageService : IService<ReplyMessage>
    {
    }
}

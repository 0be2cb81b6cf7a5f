/*
 * Contract for sending text to followers by OpenID, optionally tied to message IDs, and for
 * building the reply to an incoming WeChat XML request.
 */
using System.Collections.Generic;
using MIDENIA.MetaData.WeiXin.Messaging;

namespace MIDENIA.Portal.WeiXin.Services.Interfaces
{
    /// <summary>
    /// 向关注用户发送消息
    /// </summary>
    public interface IMessageService
    {
        int SendTextMessage(string text, List<string> openIDs);

        int SendTextMessage(string text, List<string> openIDs, List<int> leaveMessageIDs);

        string ResponseMsg(RequestXML request);
    }
}

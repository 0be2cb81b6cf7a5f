using System;
using System.Collections.Generic;
using LitJson;
using MIDENIA.Framework.Logging;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.Portal.WeiXin.Repositories;
using MIDENIA.Portal.WeiXin.Services.Interfaces;
using MIDENIA.Portal.WeiXin.WeiXinCommon;

namespace MIDENIA.Portal.WeiXin.Services
{
    /// <summary>
    /// 以微信的客服消息接口向关注用户发送消息
    /// </summary>
    public class MessageService : IMessageService
    {
        /// <summary>
        /// 向各用户发送文本，返回微信接收的条数，拒绝的记入日志
        /// </summary>
        public int SendTextMessage(string text, List<string> openIDs)
        {
            var client = new WeiXinApiClient();
            string url = "https://api.weixin.qq.com/cgi-bin/message/custom/send?access_token=" + new NormalService().GetAccessToken();
            int sent = 0;
            foreach (string openID in openIDs)
            {
                JsonData answer = client.Call(url, "POST", JsonMapper.ToJson(new { touser = openID, msgtype = "text", text = new { content = text } }));
                if ((int)answer["errcode"] == 0)
                {
                    sent++;
                }
                else
                {
                    LoggingFactory.GetLogger().Error("发送微信消息给" + openID + "失败：" + answer.ToJson());
                }
            }
            return sent;
        }

        /// <summary>
        /// 回复留言：发送文本，并保存为各留言的回复
        /// </summary>
        public int SendTextMessage(string text, List<string> openIDs, List<int> leaveMessageIDs)
        {
            int sent = SendTextMessage(text, openIDs);
            var replies = new ReplyMessageRepository();
            foreach (int id in leaveMessageIDs)
            {
                replies.Add(new ReplyMessage { LeaveMessageID = id, Content = text, CreateDate = DateTime.Now });
            }
            replies.SaveChanges();
            return sent;
        }
    }
}

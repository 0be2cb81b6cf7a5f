/*
 * Talks to WeiXin in two directions. Outgoing text goes through the customer-service send API one
 * follower at a time, and incoming pushed messages are answered by ResponseMsg with reply XML.
 * ResponseMsg takes a material ID from the subscribe rule, a clicked menu, or a keyword rule with
 * a catch-all fallback. It then loads that material and its child articles through
 * MaterialManageService and renders either a text reply or a news reply. Replies to leave messages
 * reuse the sending path and then store one ReplyMessage per message.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LitJson;
using MIDENIA.Framework.Logging;
using MIDENIA.MetaData.WeiXin.Messaging;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.Portal.WeiXin.Repositories;
using MIDENIA.Portal.WeiXin.Services.Interfaces;
using MIDENIA.Portal.WeiXin.WeiXinCommon;
using MIDENIA.Service.Market.Services;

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
            // The access token is fetched once and reused for every follower in this call.
            string url = "https://api.weixin.qq.com/cgi-bin/message/custom/send?access_token=" + new NormalService().GetAccessToken();
            int sent = 0;
            foreach (string openID in openIDs)
            {
                JsonData answer = client.Call(url, "POST", JsonMapper.ToJson(new { touser = openID, msgtype = "text", text = new { content = text } }));
                // WeiXin reports success as errcode 0; any other code is logged with the full
                // answer and not counted.
                if ((int)answer["errcode"] == 0)
                {
                    sent++;
                }
                else
                {
                    LoggingFactory.GetLogger().Error("发送微信消息给" + openID + "失败：" + answer.ToJson());
                }
            }
            // Example: three openIDs with one refused return 2.
            return sent;
        }

        /// <summary>
        /// 回复留言：发送文本，并保存为各留言的回复
        /// </summary>
        public int SendTextMessage(string text, List<string> openIDs, List<int> leaveMessageIDs)
        {
            // Replies are stored for every leave message ID whatever the sent count, including 0.
            int sent = SendTextMessage(text, openIDs);
            var replies = new ReplyMessageRepository();
            foreach (int id in leaveMessageIDs)
            {
                replies.Add(new ReplyMessage { LeaveMessageID = id, Content = text, CreateDate = DateTime.Now });
            }
            // All replies are committed with one SaveChanges.
            replies.SaveChanges();
            return sent;
        }

        /// <summary>
        /// 按自动回复规则回答微信推送的消息：关注事件回复被添加自动回复，点击菜单回复菜单的素材，
        /// 文本按关键词回复，其余消息回复消息自动回复；无可回复时为空串。文本消息先存为该关注用户的留言
        /// </summary>
        public string ResponseMsg(RequestXML request)
        {
            if (request.MsgType == "text")
            {
                UserInfo follower = new UserInfoService().Find(x => x.WeiXinOpenID == request.FromUserName);
                // Every text message is first stored as a leave message; a sender not found among
                // the followers gets UserInfoID 0.
                new LeaveMessageService().Add(new LeaveMessage { UserInfoID = follower == null ? 0 : follower.ID, Content = request.Content, CreateDate = DateTime.Now });
            }
            var rules = new AutoresponderSettingsService();
            AutoresponderSettings rule = null;
            int? materialID = null;
            if (request.MsgType == "event" && request.Event == "subscribe")
            {
                // Conditions 1 marks the on-subscribe rule.
                rule = rules.Find(x => x.Conditions == 1);
            }
            else if (request.MsgType == "event" && request.Event == "CLICK")
            {
                var menus = new CreateMenuService();
                Menu menu = menus.Find(x => x.Key == request.EventKey);
                if (menu != null)
                {
                    // Each click adds one to ClickTime, with a null count treated as 0. The menu's
                    // own material is used because no rule is set in this branch.
                    menu.ClickTime = (menu.ClickTime ?? 0) + 1;
                    menus.Modify(menu);
                    materialID = menu.MaterialManageID;
                }
            }
            else
            {
                // Everything else lands here, including non-text messages and other events. Null
                // Content becomes "" and the text is trimmed before the exact match on KeyOrUrl.
                string content = (request.Content ?? "").Trim();
                MaterialPlus keyword = new MaterialPlusService().Find(x => x.AutoresponderID != 0 && x.KeyOrUrl == content);
                // A keyword counts only if its rule has Conditions 2; otherwise the Conditions 3
                // rule is the fallback reply.
                rule = keyword == null ? null : rules.Find(x => x.ID == keyword.AutoresponderID && x.Conditions == 2);
                rule = rule ?? rules.Find(x => x.Conditions == 3);
            }
            // A found rule's material wins; without a rule the menu's material, or null, is kept.
            materialID = rule == null ? materialID : rule.MaterialManageID;
            List<MaterialManage> materials = materialID == null ? new List<MaterialManage>() : new MaterialManageService().GetMaterialList(materialID.Value).materialManageList;
            // No material ID, or an ID with no rows, gives an empty string.
            if (materials.Count == 0)
            {
                return "";
            }
            // To and From are swapped so the reply goes back to the sender; CreateTime is whole
            // seconds since the Unix epoch in UTC.
            string head = "<xml><ToUserName><![CDATA[" + request.FromUserName + "]]></ToUserName><FromUserName><![CDATA[" + request.ToUserName
                + "]]></FromUserName><CreateTime>" + (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds + "</CreateTime>";
            // The first row decides the reply type: MessageType 1 sends only its Text.
            if (materials[0].MessageType == 1)
            {
                return head + "<MsgType><![CDATA[text]]></MsgType><Content><![CDATA[" + materials[0].Text + "]]></Content></xml>";
            }
            // Path is joined with no separator, so a Path of "/p/" and an ImgUrl of "a.jpg" give
            // "/p/UploadFile/WeiXin/a.jpg".
            string site = new OpenedService().GetOpenedByCode("PLATFORM").Path;
            var articles = new StringBuilder();
            foreach (MaterialManage material in materials)
            {
                // An empty Url falls back to the site's detail page for that material's ID.
                articles.Append("<item><Title><![CDATA[" + material.Title + "]]></Title><Description><![CDATA[" + material.Abstract + "]]></Description><PicUrl><![CDATA["
                    + site + "UploadFile/WeiXin/" + material.ImgUrl + "]]></PicUrl><Url><![CDATA["
                    + (string.IsNullOrEmpty(material.Url) ? site + "WeiXinManage/WeiXinParticular?ID=" + material.ID : material.Url) + "]]></Url></item>");
            }
            // ArticleCount is the number of rows, the first row plus its children.
            return head + "<MsgType><![CDATA[news]]></MsgType><ArticleCount>" + materials.Count + "</ArticleCount><Articles>" + articles + "</Articles></xml>";
        }
    }
}

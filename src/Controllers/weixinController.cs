/*
 * Answers the weixin server's callbacks on a single action. A GET is the verification handshake,
 * handled by valid. A POST body is read as UTF-8 XML and, if checkSignature passes, parsed by
 * Handle into a RequestXML; the reply from MessageService.ResponseMsg is written straight to the
 * response. Both paths depend on checkSignature, which rebuilds the signature from the stored
 * token and the request's timestamp and nonce. The action's own empty Content adds nothing after
 * what Handle or valid wrote.
 */
using System;
using System.Text;
using System.Web.Mvc;
using System.Web.Security;
using MIDENIA.Framework.Web.Mvc;
using MIDENIA.Portal.WeiXin.Services.Interfaces;
using MIDENIA.Portal.WeiXin.Services;
using MIDENIA.MetaData.WeiXin.Messaging;
using System.Web;
using System.Xml;
using System.IO;

namespace MIDENIA.App.BMC.UI.Controllers
{
    #region weixinController
    /// <summary>
    /// 微信响应
    /// </summary>
    public class weixinController : BaseController
    {

        private INormalService normalService = new NormalService();
        private IMessageService messageService = new MessageService();
        //
        // GET: /weixin/

        public ActionResult Openweixin()
        {
            string postStr = "";

            if (Request.HttpMethod.ToLower() == "post")
            {
                Stream stream = Request.InputStream;
                // The whole body is read into one buffer sized by stream.Length. An empty body or
                // a failed signature skips Handle and leaves an empty reply.
                byte[] postBytes = new byte[stream.Length];
                stream.Read(postBytes, 0, (int)stream.Length);
                postStr = System.Text.Encoding.UTF8.GetString(postBytes);
                if (!string.IsNullOrEmpty(postStr) && checkSignature())
                {
                    Handle(postStr);
                }
            }
            else
            {
                valid();
            }
         
            return Content("");
        }



        /// <summary>
        /// 处理消息
        /// </summary>
        /// <param name="postStr"></param>
        public void Handle(string postStr)
        {

            XmlDocument doc = new XmlDocument();
            // With XmlResolver set to null, LoadXml does not resolve external entities or DTDs
            // referenced by the posted XML.
            doc.XmlResolver = null;
            doc.LoadXml(postStr);//加载XML
            XmlElement rootElement = doc.DocumentElement;

            XmlNode MsgType = rootElement.SelectSingleNode("MsgType");


            RequestXML requestEntity = new RequestXML();
            requestEntity.ToUserName = rootElement.SelectSingleNode("ToUserName").InnerText;//原始ID
            requestEntity.FromUserName = rootElement.SelectSingleNode("FromUserName").InnerText;//产品的OpenID
            requestEntity.CreateTime = rootElement.SelectSingleNode("CreateTime").InnerText;
            requestEntity.MsgType = MsgType.InnerText;
            Logger.Debug("当前用户："+requestEntity.FromUserName);

            // Fields are read according to MsgType. The text, location, image and Event nodes are
            // dereferenced directly, so a message lacking them throws NullReferenceException.
            // EventKey and Recognition use ?. and stay null when absent. Any other MsgType carries
            // only the four common fields.
            if (requestEntity.MsgType == "text")
                requestEntity.Content = rootElement.SelectSingleNode("Content").InnerText;
            else if (requestEntity.MsgType == "location")
            {
                requestEntity.Location_X = rootElement.SelectSingleNode("Location_X").InnerText;
                requestEntity.Location_Y = rootElement.SelectSingleNode("Location_Y").InnerText;
                requestEntity.Scale = rootElement.SelectSingleNode("Scale").InnerText;
                requestEntity.Label = rootElement.SelectSingleNode("Label").InnerText;
            }
            else if (requestEntity.MsgType == "image")
            {
                requestEntity.PicUrl = rootElement.SelectSingleNode("PicUrl").InnerText;
            }
            else if (requestEntity.MsgType == "event")
            {
                requestEntity.EventKey = rootElement.SelectSingleNode("EventKey")?.InnerText;
                requestEntity.Event = rootElement.SelectSingleNode("Event").InnerText;
            }
            else if (requestEntity.MsgType == "voice")
            {
                requestEntity.Recognition = rootElement.SelectSingleNode("Recognition")?.InnerText;
            }

            HttpContext.Response.Write(messageService.ResponseMsg(requestEntity));
        }






        /// <summary>
        /// 验证微信签名
        /// </summary>
        public void valid()
        {
            string echoStr = Request["echostr"];
            // echostr is echoed only when the signature matches. Response.End then stops the
            // request, so nothing is appended after the echo.
            if (checkSignature() && !string.IsNullOrEmpty(echoStr))
            {
                HttpContext.Response.Write(echoStr);
                HttpContext.Response.End();
               
            }
        }

    







        /// <summary>
        /// 验证微信签名
        /// </summary>
        /// <returns></returns>
        public bool checkSignature()
        {
            
                string signature = Request["signature"];
                string timestamp = Request["timestamp"];
                string nonce = Request["nonce"];
                Logger.Debug("signature->" + signature);
                Logger.Debug("timestamp->" + timestamp);
                Logger.Debug("nonce->" + nonce);
                // The token comes from the record returned by WarrantyService's Find(x => true).
                // BubbleString combines token, timestamp and nonce, and the result is SHA1-hashed.
                // ToLower is needed because HashPasswordForStoringInConfigFile returns uppercase
                // hex, while == compares case-sensitively with signature.
                string token = new WarrantyService().Find(x => true).Token;
              
                string[] ArrTmp = { token, timestamp, nonce };

                string tmpStr = normalService.BubbleString(ArrTmp);
                tmpStr = FormsAuthentication.HashPasswordForStoringInConfigFile(tmpStr, "sha1").ToLower();
                Logger.Debug("加密后的strResult->" + tmpStr);
                if (tmpStr == signature)
                {
                    return true;
                }
            
            return false;
        }


      
    }
    #endregion
}

/*
 * Flat holder for a pushed message's fields; every field is a string, including CreateTime and the
 * coordinates, so callers parse numbers themselves, and fields a given MsgType does not carry stay
 * null.
 */
namespace MIDENIA.MetaData.WeiXin.Messaging
{
    /// <summary>
    /// 微信服务器推送的消息（文本、位置、图片、事件、语音）
    /// </summary>
    public class RequestXML
    {
        public string ToUserName { get; set; }

        public string FromUserName { get; set; }

        public string CreateTime { get; set; }

        public string MsgType { get; set; }

        public string Content { get; set; }

        public string Location_X { get; set; }

        public string Location_Y { get; set; }

        public string Scale { get; set; }

        public string Label { get; set; }

        public string PicUrl { get; set; }

        public string EventKey { get; set; }

        public string Event { get; set; }

        public string Recognition { get; set; }
    }
}

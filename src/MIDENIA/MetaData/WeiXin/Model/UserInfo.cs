namespace MIDENIA.MetaData.WeiXin.Model
{
    /// <summary>
    /// 关注公众号的微信用户
    /// </summary>
    public class UserInfo
    {
        public string WeiXinUserName { get; set; }

        public string NickName { get; set; }
    }
}

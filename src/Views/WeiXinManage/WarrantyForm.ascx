<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.MetaData.WeiXin.Model.Warranty>" %>
<form method="post" action="/WeiXinManage/Warranty">
    <p>AppID <input name="appID" value="<%: Model.AppID %>" /></p>
    <p>AppSecret <input name="appsecret" value="<%: Model.AppSecret %>" /></p>
    <p>令牌(Token) <input name="token" value="<%: string.IsNullOrEmpty(Model.Token) ? ViewData["Token"] : Model.Token %>" /></p>
    <p>公众号 <input name="publicNumber" value="<%: Model.publicNumber %>" /></p>
    <p><button type="submit">授权</button> <%: string.IsNullOrEmpty(Model.AccessToken) ? "未授权" : "已授权" %></p>
</form>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>如何授权</h2>
<ol>
    <li>登录微信公众平台，在“开发者中心”查看AppID和AppSecret。</li>
    <li>在“服务器配置”中填入授权页显示的服务器地址和令牌(Token)。</li>
    <li>在授权页填入AppID、AppSecret、令牌和公众号，点“授权”。授权后公众号的粉丝导入为微商城的客户；重新授权会清空原公众号的数据。</li>
</ol>
<p><a href="/WeiXinManage/Warranty">返回授权</a></p>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.WeiXin.Model" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% var user = (UserInfoDetail)ViewData["userInfoDetail"]; %>
<h2>粉丝详情</h2>
<% if (user == null) { %><p>没有这个粉丝</p><% } else { %>
<table border="1">
    <tr><th>OpenID</th><td><%: user.OpenID %></td></tr>
    <tr><th>昵称</th><td><%: user.NickName %></td></tr>
    <tr><th>性别</th><td><%: user.Sex == 1 ? "男" : user.Sex == 2 ? "女" : "未知" %></td></tr>
    <tr><th>地区</th><td><%: user.Country %> <%: user.Province %> <%: user.City %></td></tr>
    <tr><th>语言</th><td><%: user.Language %></td></tr>
    <tr><th>关注时间</th><td><%: user.SubscribeTime %></td></tr>
</table>
<form method="post" action="/WeiXinManage/SendSingleMessage">
    <input type="hidden" name="weiXinOpenID" value="<%: user.OpenID %>" />
    消息 <input name="messageContent" /> <button type="submit">发送</button>
</form>
<% } %>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.WeiXin.Model" %>
<%@ Import Namespace="MIDENIA.MetaData.WeiXin.View" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% var replies = (List<ReplyMessage>)ViewData["replyMessages"]; %>
<h2>留言详情</h2>
<table border="1">
    <tr><th>ID</th><th>粉丝</th><th>留言</th><th>时间</th><th>回复</th><th></th></tr>
    <% foreach (LeaveMessage_UserInfoReport message in (List<LeaveMessage_UserInfoReport>)ViewData["LeaveMessage_UserInfos"]) { %>
    <tr>
        <td><%: message.LeaveMessageID %></td><td><%: message.NickName %></td><td><%: message.Content %></td><td><%: message.CreateDate %></td>
        <td><% foreach (var reply in replies.Where(r => r.LeaveMessageID == message.LeaveMessageID)) { %><p><%: reply.Content %>（<%: reply.CreateDate %>）</p><% } %></td>
        <td><form method="post" action="/WeiXinManage/ReplyMessage">
            <input type="hidden" name="condiction" value="single" /><input type="hidden" name="userInfoIDs" value="<%: message.UserInfoID %>" />
            <input type="hidden" name="leaveMessageIDs" value="<%: message.LeaveMessageID %>" />
            <input name="textMessage" /> <button type="submit">回复</button></form></td>
    </tr>
    <% } %>
</table>
</asp:Content>

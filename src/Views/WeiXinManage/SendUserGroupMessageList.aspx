<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.WeiXin.Model" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>分组群发</h2>
<table border="1">
    <tr><th>ID</th><th>分组</th></tr>
    <% foreach (UserGroup group in (List<UserGroup>)ViewData["userGroups"]) { %><tr><td><%: group.ID %></td><td><%: group.GroupName %></td></tr><% } %>
</table>
<form method="post" action="/WeiXinManage/SendUserGroupMessage">
    分组ID（如[1,2]） <input name="userGroupIDs" /> 消息 <input name="messageContent" /> <button type="submit">群发</button>
</form>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.WeiXin.View" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>分组管理（共 <%: ViewData["totalCount"] %> 个分组）</h2>
<p><a href="/WeiXinManage/AddWeiXinUserGroup">添加分组</a></p>
<table border="1">
    <tr><th>ID</th><th>分组</th><th>粉丝数</th><th>修改时间</th><th></th></tr>
    <% foreach (UserGroup_UserInfo group in (List<UserGroup_UserInfo>)ViewData["userGroups"]) { %>
    <tr>
        <td><%: group.ID %></td><td><%: group.GroupName %></td><td><%: group.UserCount %></td><td><%: group.ModifyDate %></td>
        <td><a href="/WeiXinManage/WeiXinUserGroupEdit?userGroupId=<%: group.ID %>">编辑</a>
            <form method="post" action="/WeiXinManage/UserGroupDeleteSingle"><input type="hidden" name="userGroupID" value="<%: group.ID %>" /><button type="submit">删除</button></form></td>
    </tr>
    <% } %>
</table>
<form method="post" action="/WeiXinManage/UserGroupDeleteBatch">分组ID（如[2,3]） <input name="userGroupIDs" /> <button type="submit">批量删除</button></form>
</asp:Content>

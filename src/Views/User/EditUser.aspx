<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.Security.Model" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% var user = (User)ViewData["user"]; %>
<h2>编辑用户</h2>
<form method="post" action="/User/EditUser">
    <input type="hidden" name="UserID" value="<%: user.ID %>" />
    <p>角色 <select name="RoleID"><option>请选择…</option>
    <% foreach (Role role in (List<Role>)ViewData["Roles"]) { %><option value="<%: role.ID %>"<%= role.ID == (int)ViewData["CurrentRoleID"] ? " selected=\"selected\"" : "" %>><%: role.RoleName %></option><% } %>
    </select></p>
    <p>用户名 <input name="UserCode" value="<%: user.UserCode %>" /></p>
    <p>新密码（不改则留空） <input type="password" name="pwd" /></p>
    <p>确认新密码 <input type="password" name="repeatPwd" /></p>
    <p><button type="submit">保存</button></p>
</form>
</asp:Content>

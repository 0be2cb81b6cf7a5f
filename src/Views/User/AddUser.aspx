<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.Security.Model" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>添加用户</h2>
<form method="post" action="/User/AddUser">
    <p>角色 <select name="RoleID"><option>请选择…</option>
    <% foreach (Role role in (List<Role>)ViewData["Roles"]) { %><option value="<%: role.ID %>"><%: role.RoleName %></option><% } %>
    </select></p>
    <p>用户名 <input name="UserCode" /></p>
    <p>密码 <input type="password" name="Password" /></p>
    <p>确认密码 <input type="password" name="RepeatPassword" /></p>
    <p><button type="submit">保存</button></p>
</form>
</asp:Content>

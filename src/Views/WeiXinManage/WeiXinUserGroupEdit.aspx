<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.WeiXin.Model" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% var group = (UserGroup)ViewData["userGroup"]; %>
<h2>编辑分组</h2>
<% if (group == null) { %><p>没有这个分组</p><% } else { %>
<form method="post" action="/WeiXinManage/WeiXinUserGroupEdit">
    <input type="hidden" name="userGroupId" value="<%: group.ID %>" />
    分组名称 <input name="groupName" value="<%: group.GroupName %>" /> <button type="submit">保存</button>
</form>
<% } %>
</asp:Content>

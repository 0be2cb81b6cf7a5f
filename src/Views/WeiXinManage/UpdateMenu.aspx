<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="MIDENIA.MetaData.WeiXin.Model" %>
<%@ Import Namespace="MIDENIA.MetaData.WeiXin.Report" %>
<%@ Import Namespace="V5ESB.Utilities" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% var model = ((string)ViewData["weiXinMenuModel"]).JsonDeserialize<MenuReport>(); %>
<h2>修改菜单</h2>
<% Html.RenderPartial("FunctionList", ViewData["FunctionType"]); %>
<form method="post" action="/WeiXinManage/EditMenu">
    <input type="hidden" name="id" value="<%: ViewData["menuId"] %>" />
    名称 <input name="name" value="<%: model.menu.Name %>" /> 排序 <input name="sortrder" value="<%: model.menu.SortOrder %>" /> <button type="submit">保存</button></form>
<p>类型 <%: model.menu.type %>，关键字 <%: model.menu.Key %>，网址 <%: model.menu.Url %>，链接 <%: ViewData["MaterialPlus"] %></p>
<table border="1">
    <tr><th>回复素材ID</th><th>标题</th><th>文字</th></tr>
    <% foreach (var material in model.materialManage ?? new List<MaterialManage>()) { %>
    <tr><td><%: material.ID %></td><td><%: material.Title %></td><td><%: material.Text %></td></tr>
    <% } %>
</table>
</asp:Content>

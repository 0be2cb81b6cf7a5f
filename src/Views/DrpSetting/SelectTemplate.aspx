<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.DRP.Model" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>店铺模板</h2>
<p>店铺地址 <a href="<%: ViewData["ajaxUrl"] %>"><%: ViewData["ajaxUrl"] %></a></p>
<table border="1"><tr><th>ID</th><th>模板</th><th>目录</th></tr>
<% foreach (Template t in (List<Template>)ViewData["TemplatList"]) { %>
<tr><td><%: t.ID %></td><td><%: t.Name %></td><td><%: t.Folder %></td></tr>
<% } %>
</table>
</asp:Content>

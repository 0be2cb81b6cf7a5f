<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.WeiXin.Model.Function>>" %>
<p>全部 <%: ViewData["all"] %> 个</p>
<table border="1">
    <tr><th>ID</th><th>功能</th><th>网址</th><th>状态</th></tr>
    <% foreach (var function in Model.DataSource) { %>
    <tr><td><%: function.ID %></td><td><%: function.Name %></td><td><%: function.Url %></td><td><%: function.IsDisabled ? "关闭" : "开启" %></td></tr>
    <% } %>
</table>
<% Html.RenderPartial("Pager", Model.TotalRecords); %>

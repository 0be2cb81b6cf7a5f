<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.Delivery.Model.LogisticsCompany>>" %>
<p>全部 <%: ViewData["all"] %></p>
<table border="1">
    <tr><th>ID</th><th>名称</th><th>简称</th><th>电话</th><th>状态</th><th></th></tr>
    <% foreach (var company in Model.DataSource) { %>
    <tr>
        <td><%: company.ID %></td><td><%: company.Name %></td><td><%: company.JaneSpell %></td><td><%: company.Tel %></td>
        <td><%: company.Status == "N" ? "启用" : "停用" %></td>
        <td><a href="#" onclick="return edit(<%: company.ID %>);">修改</a>
            <a href="#" onclick="return call('/Dispatching/DeleteLogistics/<%: company.ID %>');">删除</a></td>
    </tr>
    <% } %>
</table>
<% Html.RenderPartial("Pager", Model.TotalRecords); %>

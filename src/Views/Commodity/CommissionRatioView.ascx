<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.Product.Model.ProductCategory>>" %>
<p>全部 <%: ViewData["QianBu"] %></p>
<table border="1">
    <tr><th>ID</th><th>分类</th><th>渠道</th><th>返点率</th><th>下级返点率</th><th></th></tr>
    <% foreach (var category in Model.DataSource) { %>
    <tr>
        <td><%: category.ID %></td><td><%: category.Name %></td><td><%: category.ChannelCode %></td>
        <td><%: category.CommissionRate %></td><td><%: category.NextCommissionRate %></td>
        <td><a href="/Commodity/GetCommissionRate?id=<%: category.ID %>">查看</a></td>
    </tr>
    <% } %>
</table>
<% Html.RenderPartial("Pager", Model.TotalRecords); %>

<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.Order.View.DistributionSalesReport>>" %>
<p>第 <%: ViewData["RowStart"] %> - <%: ViewData["RowEnd"] %> 条</p>
<table border="1">
    <tr><th>ID</th><th>账号</th><th>店铺</th><th>订单数</th><th>销售额</th></tr>
    <% foreach (var sales in Model.DataSource) { %>
    <tr><td><%: sales.ID %></td><td><%: sales.Account %></td><td><%: sales.ShopName %></td><td><%: sales.OrderCount %></td><td><%: sales.SalesAmount %></td></tr>
    <% } %>
</table>
<% Html.RenderPartial("Pager", (int)ViewData["total"]); %>

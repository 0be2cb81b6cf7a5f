<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.WeiXin.Report.OrderReportProduct>>" %>
<table border="1">
    <tr><th>商品</th><th>商家编码</th><th>销量</th><th>销售额</th><th>订单数</th></tr>
    <% foreach (var product in Model.DataSource) { %>
    <tr><td><%: product.ProductName %></td><td><%: product.OuterCode %></td><td><%: product.SaleCount %></td><td><%: product.SaleAmount %></td><td><%: product.OrderCount %></td></tr>
    <% } %>
</table>
<% Html.RenderPartial("Pager", Model.TotalRecords); %>

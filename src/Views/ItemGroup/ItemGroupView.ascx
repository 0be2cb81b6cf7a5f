<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.Product.Model.Product>>" %>
<table border="1">
    <tr><th>ID</th><th>商品</th><th>商家编码</th></tr>
    <% foreach (var product in Model.DataSource) { %>
    <tr><td><%: product.ID %></td><td><%: product.Name %></td><td><%: product.OuterCode %></td></tr>
    <% } %>
</table>

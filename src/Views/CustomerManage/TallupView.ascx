<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.Order.View.OrderView>>" %>
<% if (Model == null) { %><p>加载数据失败</p><% } else { %>
<table border="1">
    <tr><th>ID</th><th>订单号</th><th>店铺</th><th>分销商</th><th>金额</th><th>运费备注</th></tr>
    <% foreach (var view in Model.DataSource) { %>
    <tr>
        <td><%: view.Order.ID %></td><td><%: view.Order.OrderNumber %></td><td><%: view.ShopName %></td><td><%: view.DrpCustomerName %></td>
        <td><%: view.Order.Amount %></td><td><%: view.Order.Comment %></td>
    </tr>
    <% } %>
</table>
<% Html.RenderPartial("Pager", Model.TotalRecords); %>
<% } %>

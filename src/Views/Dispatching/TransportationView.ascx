<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.Delivery.Report.DeliveryReport>>" %>
<table border="1">
    <tr><th>ID</th><th>名称</th><th>快递公司</th><th>计价方式</th><th>保价</th><th>状态</th><th>修改时间</th><th></th></tr>
    <% foreach (var delivery in Model.DataSource) { %>
    <tr>
        <td><%: delivery.ID %></td><td><%: delivery.Name %></td><td><%: delivery.ExpressName %></td>
        <td><%: delivery.Valuation == 0 ? "按件数" : delivery.Valuation == 1 ? "按重量" : "按体积" %></td>
        <td><%: delivery.EnableInsurance ? "是" : "否" %></td><td><%: delivery.Status == "N" ? "可用" : "停用" %></td><td><%: delivery.rowModifiedDate %></td>
        <td><a href="/Dispatching/UpdateTransportation/<%: delivery.ID %>">修改</a>
            <a href="#" onclick="return call('/Dispatching/Delect/<%: delivery.ID %>');">停用</a>
            <a href="#" onclick="return call('/Dispatching/DeleteDispatching/<%: delivery.ID %>');">删除</a></td>
    </tr>
    <% } %>
</table>
<% Html.RenderPartial("Pager", Model.TotalRecords); %>

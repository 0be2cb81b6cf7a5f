<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.Customer.Model.CustomerCashFlow>>" %>
<table border="1">
    <tr><th>ID</th><th>会员ID</th><th>金额</th><th>状态</th><th>处理人</th><th>申请时间</th></tr>
    <% foreach (var flow in Model.DataSource) { %>
    <tr>
        <td><%: flow.ID %></td><td><%: flow.CustomerID %></td><td><%: flow.Amount %></td><td><%: new[] { "待审核", "已提现", "已拒绝" }[flow.Status] %></td>
        <td><%: flow.AdminName %></td><td><%: flow.DateCreated %></td>
    </tr>
    <% } %>
</table>
<% Html.RenderPartial("Pager", Model.TotalRecords); %>

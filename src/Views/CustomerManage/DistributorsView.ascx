<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.Customer.View.CustomerDistributionReport>>" %>
<p>全部 <%: ViewData["QianBu"] %></p>
<table border="1">
    <tr><th>ID</th><th>账号</th><th>店铺</th><th>渠道代码</th><th>审核</th><th>注册时间</th></tr>
    <% foreach (var distributor in Model.DataSource ?? new List<MIDENIA.MetaData.Customer.View.CustomerDistributionReport>()) { %>
    <tr>
        <td><a href="#" onclick="return detail(<%: distributor.ID %>);"><%: distributor.ID %></a></td><td><%: distributor.Account %></td><td><%: distributor.ShopName %></td>
        <td><%: distributor.Code %></td><td><%: new[] { "已审核", "待审核", "已拒绝" }[distributor.AuditStatus] %></td><td><%: distributor.RegDate %></td>
    </tr>
    <% } %>
</table>
<% Html.RenderPartial("Pager", Model.TotalRecords); %>

<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.Customer.View.CustomerReport>>" %>
<p>等级 <%: ViewData["dj"] %> 注册 <%: ViewData["zc"] %></p>
<table border="1">
    <tr><th>ID</th><th>账号</th><th>渠道</th><th>类型</th><th>等级</th><th>消费次数</th><th>消费金额</th><th>注册时间</th><th>状态</th></tr>
    <% foreach (var customer in Model.DataSource) { %>
    <tr>
        <td><a href="/CustomerManage/Membership?ID=<%: customer.ID %>"><%: customer.ID %></a></td><td><%: customer.Account %></td><td><%: customer.Source %></td>
        <td><%: customer.Type == 7 ? "分销" : "直销" %></td><td><%: customer.GradeName %></td><td><%: customer.ConsumeTimes %></td><td><%: customer.ConsumeAmount %></td>
        <td><%: customer.RegDate %></td><td><%: customer.Status == 1 ? "冻结" : "正常" %></td>
    </tr>
    <% } %>
</table>
<% Html.RenderPartial("Pager", Model.TotalRecords); %>

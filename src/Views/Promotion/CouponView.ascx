<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.Customer.Report.CouponReport>>" %>
<%@ Import Namespace="MIDENIA.MetaData.Customer.Model" %>
<% var grades = (List<Grade>)ViewData["GradeID"]; var customers = (List<Customer>)ViewData["customer"]; %>
<p><% if (ViewData["quanBu"] != null) { %>全部 <%: ViewData["quanBu"] %>，直销 <%: ViewData["zhiXiao"] %>，分销 <%: ViewData["fenXiao"] %>；<% } %>
   进行中 <%: ViewData["tempJXZ"] %>，已过期 <%: ViewData["temoGQ"] %>，已作废 <%: ViewData["temoZF"] %></p>
<table border="1">
    <tr><th>ID</th><th>面额</th><th>渠道</th><th>销售类型</th><th>会员等级</th><th>会员</th><th>发放数</th><th>已用</th><th>状态</th><th>开始</th><th>到期</th><th></th></tr>
    <% foreach (var coupon in Model.DataSource) { var grade = grades.FirstOrDefault(g => g.ID == coupon.GradeID); var customer = customers.FirstOrDefault(c => c.ID == coupon.RoleID); %>
    <tr>
        <td><%: coupon.ID %></td><td><%: coupon.Amount %></td><td><%: coupon.ChannelCode %></td><td><%: coupon.SaleType %></td>
        <td><%: grade == null ? "" : grade.Name %></td><td><%: customer == null ? "" : customer.Account %></td><td><%: coupon.CustomerCount %></td><td><%: coupon.UsedCount %></td>
        <td><%: coupon.Status %></td><td><%: coupon.DateStart %></td><td><%: coupon.DateExpired %></td>
        <td><a href="#" onclick="return call('/Promotion/SetSingleCancel?ID=<%: coupon.ID %>');">作废</a></td>
    </tr>
    <% } %>
</table>
<% Html.RenderPartial("Pager", Model.TotalRecords); %>

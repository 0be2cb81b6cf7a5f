<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.Order.View.OrderReport>>" %>
<p>全部 <%: ViewData["tempQuanBu"] %> 直销 <%: ViewData["tempZhiXiao"] %> 分销 <%: ViewData["FenXiao"] %></p>
<p>待发货 <%: ViewData["tempDFH"] %> 问题订单 <%: ViewData["tempWTDD"] %> 等待付款 <%: ViewData["tempDDFK"] %> 已发货 <%: ViewData["tempYFH"] %>
   退款中 <%: ViewData["tempTKZ"] %> 交易成功 <%: ViewData["tempJYCG"] %> 交易关闭 <%: ViewData["tempJYGB"] %> 历史订单 <%: ViewData["tempLSDD"] %></p>
<p>今天 <%: ViewData["tempToday"] %> 昨天 <%: ViewData["tempYesterday"] %> 本周 <%: ViewData["tempThisWeek"] %> 本月 <%: ViewData["tempThisMonth"] %> 一个月前 <%: ViewData["tempAMonthAgo"] %></p>
<table border="1">
    <tr><th>ID</th><th>订单号</th><th>渠道</th><th>买家</th><th>收件人</th><th>手机</th><th>金额</th><th>状态</th><th>物流</th><th>下单时间</th><th></th></tr>
    <% foreach (var order in Model.DataSource) { %>
    <tr>
        <td><%: order.ID %></td><td><%: order.OrderNumber %></td><td><%: order.AppCode %></td><td><%: order.Customer %></td><td><%: order.ReceivingName %></td>
        <td><%: order.ReceivingMobilePhone %></td><td><%: order.Amount %></td><td><%: order.StatusID %></td><td><%: order.ExpressName %></td><td><%: order.DateCreated %></td>
        <td><a href="/OrderForm/GetOrdelView/<%: order.ID %>">详情</a> <a href="/OrderForm/GetOrderLog?orderNumber=<%: order.OrderNumber %>">轨迹</a>
            <a href="/OrderForm/PrintPreview?expressIDs=<%: order.ID %>">打印</a></td>
    </tr>
    <% } %>
</table>
<% Html.RenderPartial("Pager", Model.TotalRecords); %>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="MIDENIA.MetaData.WeiXin.Report" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>销售概况</h2>
<table border="1">
    <tr><th></th><th>新增分销商</th><th>分销商</th><th>订单数</th><th>销售额</th><th>销量</th><th>佣金</th></tr>
    <% var names = new[] { "今天", "昨天", "近30天" }; int i = 0; %>
    <% foreach (var report in (List<SalesSummaryReport>)ViewData["SalesSummaryReportList"]) { %>
    <tr><td><%: names[i++] %></td><td><%: report.NewDistributors %></td><td><%: report.DistributorsCount %></td><td><%: report.OrderCount %></td><td><%: report.AmountCount %></td>
        <td><%: report.SaleCount %></td><td><%: report.BrokeragCount %></td></tr>
    <% } %>
</table>
<p>近30天：日期 <%: ViewData["xAxis"] %></p>
<p>销售额 <%: ViewData["amountData"] %></p>
<p>商品件数 <%: ViewData["productCountData"] %></p>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.Customer.Model" %>
<%@ Import Namespace="MIDENIA.MetaData.Customer.Report" %>
<%@ Import Namespace="MIDENIA.MetaData.Market.Model" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); var promotion = (Promotion)ViewData["promotion"]; var opened = ViewData["opened"] as Opened; var grade = ViewData["grade"] as Grade; %>
<h2>促销活动 <%: promotion.Name %></h2>
<p>类型 <%: promotion.Type == "C" ? "折扣" : "减价" %>，<%: promotion.ItemScope == "A" ? "整单" : "单品" %>，状态 <%: promotion.Status %>，
   <%: promotion.DateStart %> - <%: promotion.DateEnd %>，渠道 <%: opened == null ? "全网店铺" : opened.Title %>，
   等级 <%: grade == null ? "所有会员等级" : grade.Name %>，折扣 <%: promotion.Discount %>，减价 <%: promotion.Reduction %></p>
<table border="1">
    <tr><th>商品ID</th><th>商品</th><th>原价</th><th>折扣</th><th>减价</th><th>促销价</th></tr>
    <% foreach (var item in (List<PromotionItemReport>)ViewData["promotionItemReports"] ?? new List<PromotionItemReport>()) { %>
    <tr><td><%: item.ProductID %></td><td><%: item.Name ?? "(已删除)" %></td><td><%: item.OriginalPrice %></td><td><%: item.Discount %></td><td><%: item.Reduction %></td><td><%: item.CurrentPrice %></td></tr>
    <% } %>
</table>
<p><a href="#" onclick="return send('POST', '/Promotion/CheckProductIsDelete?PromotionID=<%: promotion.ID %>', null, function (a) { document.getElementById('message').textContent = a; });">检查商品是否已删除</a>
   <a href="/Promotion/GetPromotionDetail?promotionID=<%: promotion.ID %>">详情片段</a></p>
<p id="message"></p>
</asp:Content>

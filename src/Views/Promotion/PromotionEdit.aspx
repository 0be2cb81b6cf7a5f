<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.Customer.Model" %>
<%@ Import Namespace="MIDENIA.MetaData.Customer.Report" %>
<%@ Import Namespace="MIDENIA.MetaData.Market.Model" %>
<%@ Import Namespace="MIDENIA.MetaData.Product.Model" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% var promotion = (Promotion)ViewData["promotion"]; var opened = ViewData["opened"] as Opened; var grade = ViewData["grade"] as Grade;
   var message = ViewData["message"] as Message; var id = ViewData["promotionID"]; var discount = promotion.Type == "C"; %>
<h2>修改促销活动 <%: promotion.Name %>（<%: ViewData["type"] %>）</h2>
<form method="post" action="/Promotion/PromotionEdit_<%: promotion.ItemScope == "A" ? "AllProduct" : "BatchProduct" %>?promotionID=<%: id %>">
    <p>名称 <input name="PromotionName" value="<%: promotion.Name %>" /> 开始 <input name="DateStart" value="<%: promotion.DateStart %>" /> 结束 <input name="DateEnd" value="<%: promotion.DateEnd %>" /></p>
    <p>销售类型 <input name="shopType" value="<%: promotion.SaleType %>" /> 店铺 <input name="shopTypeCode" value="<%: opened == null ? "全网店铺" : opened.Code %>" />
       会员等级 <input name="gradeTypeID" value="<%: grade == null ? "所有会员等级" : grade.ID.ToString() %>" /></p>
    <p>优惠 <select name="cuxiaoCheck"><option value="Discount">折扣</option><option value="Reduction"<%= discount ? "" : " selected" %>>减价</option></select>
       整单折扣 <input name="Discount" value="<%: promotion.Discount %>" /> 整单减价 <input name="Reduction" value="<%: promotion.Reduction %>" /></p>
    <p><button type="submit">保存基础信息</button></p>
</form>
<table border="1">
    <tr><th>商品ID</th><th>商品</th><th>原价</th><th>折扣</th><th>减价</th><th>促销价</th></tr>
    <% foreach (var item in (List<PromotionItemReport>)ViewData["promotionItemReports"]) { %>
    <tr><td><%: item.ProductID %></td><td><%: item.Name %></td><td><%: item.OriginalPrice %></td><td><%: item.Discount %></td><td><%: item.Reduction %></td><td><%: item.CurrentPrice %></td></tr>
    <% } %>
</table>
<% string field = discount ? "sendDiscountDatasMain" : "sendReductDatasMain", kind = discount ? "Discount" : "Reduction"; %>
<form method="post" action="/Promotion/PromotionEdit_<%: kind %>NoQuery?promotionID=<%: id %>">
    <p>促销商品（商品ID_<%: discount ? "几折" : "减价" %>,…） <input name="<%: field %>" /> <button type="submit">保存商品</button>
       <button type="submit" formaction="/Promotion/PromotionEdit_<%: kind %>HasQuery?promotionID=<%: id %>">保存商品（有优惠券）</button></p>
</form>
<% if (message != null) { %>
<form method="post" action="/Promotion/PromotionEdit_Message?promotionID=<%: id %>&messageID=<%: message.ID %>">
    <p><label><input type="checkbox" name="messCheckbox" value="messCheckbox" checked />短信</label>
       标题 <input name="Tag" value="<%: message.Title %>" /> 内容 <input name="messContent" value="<%: message.Content %>" />
       <button type="submit">保存短信</button></p>
</form>
<% } %>
<p>商品分类：<% foreach (ProductCategory category in (List<ProductCategory>)ViewData["productCategorys"]) { %><%: category.Name %> <% } %></p>
</asp:Content>

<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.MetaData.Customer.View.PromotionPageList>" %>
<% if (Model.Promotion != null) { %>
<p><%: Model.Promotion.Name %>（<%: Model.Promotion.Type == "C" ? "折扣" : "减价" %>，<%: Model.Promotion.ItemScope == "A" ? "整单" : "单品" %>）
   <%: Model.Promotion.DateStart %> - <%: Model.Promotion.DateEnd %>，渠道 <%: Model.Opened == null ? "" : Model.Opened.Title %>，
   等级 <%: Model.Grade == null || Model.Grade.Name == null ? "所有会员等级" : Model.Grade.Name %>，折扣 <%: Model.Promotion.Discount %>，减价 <%: Model.Promotion.Reduction %></p>
<table border="1">
    <tr><th>商品ID</th><th>商品</th><th>原价</th><th>折扣</th><th>减价</th><th>促销价</th></tr>
    <% foreach (var item in Model.PromotionItemList) { %>
    <tr><td><%: item.ProductID %></td><td><%: item.Name ?? "(已删除)" %></td><td><%: item.OriginalPrice %></td><td><%: item.Discount %></td><td><%: item.Reduction %></td><td><%: item.CurrentPrice %></td></tr>
    <% } %>
</table>
<% } %>

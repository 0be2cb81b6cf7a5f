<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.Customer.Model.PromotionReport>>" %>
<table border="1">
    <tr><th>ID</th><th>名称</th><th>类型</th><th>范围</th><th>渠道</th><th>销售类型</th><th>状态</th><th>开始</th><th>结束</th><th></th></tr>
    <% foreach (var promotion in Model.DataSource) { %>
    <tr>
        <td><%: promotion.ID %></td><td><%: promotion.Name %></td><td><%: promotion.Type == "C" ? "折扣" : "减价" %></td>
        <td><%: promotion.ItemScope == "A" ? "整单" : "单品" %></td><td><%: promotion.ChannelName ?? "全网店铺" %></td><td><%: promotion.SaleType %></td>
        <td><%: promotion.Status %></td><td><%: promotion.DateStart %></td><td><%: promotion.DateEnd %></td>
        <td><a href="/Promotion/PromotionDetail?PromotionID=<%: promotion.ID %>">详情</a>
            <a href="#" onclick="return edit(<%: promotion.ID %>);">编辑</a>
            <a href="#" onclick="return call('/Promotion/ClosePromotionSingle?promotionID=<%: promotion.ID %>');">关闭</a>
            <a href="#" onclick="return call('/Promotion/DeletePromotionSingle?PromotionID=<%: promotion.ID %>');">删除</a></td>
    </tr>
    <% } %>
</table>
<% Html.RenderPartial("Pager", Model.TotalRecords); %>

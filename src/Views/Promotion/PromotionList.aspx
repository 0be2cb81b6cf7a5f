<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>促销活动（<%: ViewData["type"] %>，<%: ViewData["openedCode"] %>）</h2>
<p>全部 <%: ViewData["promotionCount"] %>，进行中 <%: ViewData["promotioningCount"] %>，已过期 <%: ViewData["PromotionDatePast"] %>，
   已关闭 <%: ViewData["promotionClosedCount"] %>，未开始 <%: ViewData["promotionNotStart"] %>，直销 <%: ViewData["Straight"] %>，分销 <%: ViewData["Subunderwriting"] %></p>
<p><select id="list"><option value="q1">全部</option><option value="q2">直销</option><option value="q3">分销</option></select>
   <select id="tab"><option value="">全部</option><option value="d1">进行中</option><option value="d2">已过期</option><option value="d3">已关闭</option><option value="d4">未开始</option></select>
   条件 <input id="where" /> <button onclick="load(1)">查询</button>
   <a href="/Promotion/AddPromotion?Type=<%: ViewData["type"] %>&MenuCode=<%: ViewData["menuCode"] %>">添加促销</a>
   <a href="/Promotion/GetChangingCount?condiction=q1">活动数量</a></p>
<div id="grid"></div>
<p id="message"></p>
<form method="post" action="/Promotion/ClosePromotions">促销ID（如3,5） <input name="IDs" /> <button type="submit">批量关闭</button></form>
<script type="text/javascript">
    function load(page) {
        var groups = document.getElementById("list").value + "," + document.getElementById("tab").value;
        return grid("/Promotion/GetShowPromotionView?CurrentPageIndex=" + page + "&openedCode=<%: ViewData["openedCode"] %>&type=<%: ViewData["type"] %>"
            + "&Groups=" + encodeURIComponent(groups) + "&Where=" + encodeURIComponent(document.getElementById("where").value));
    }
    function edit(id) {
        return send("POST", "/Promotion/CheckCanEdit?PromotionID=" + id, null, function (answer) {
            if (answer == "ok") location.href = "/Promotion/PromotionEdit?PromotionID=" + id + "&type=<%: ViewData["type"] %>";
            else document.getElementById("message").textContent = answer;
        });
    }
    load(1);
</script>
</asp:Content>

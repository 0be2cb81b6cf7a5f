<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>优惠券</h2>
<p><select id="list"><option value="q1">全部</option><option value="q2">直销</option><option value="q3">分销</option></select>
   <select id="tab"><option value="">全部</option><option value="d1">进行中</option><option value="d2">已过期</option><option value="d3">已作废</option></select>
   条件 <input id="where" /> <button onclick="load(1)">查询</button> <a href="/Promotion/AddCoupon">发放优惠券</a></p>
<div id="grid"></div>
<p id="message"></p>
<form method="post" action="/Promotion/SetCancel">优惠券ID（如["1","2"]） <input name="srt" /> <button type="submit">批量作废</button></form>
<script type="text/javascript">
    function load(page) {
        var groups = "AppCode-<%: ViewData["appCode"] ?? "PLATFORM" %>," + document.getElementById("list").value + "," + document.getElementById("tab").value;
        return grid("/Promotion/GetShowCouponView?CurrentPageIndex=" + page + "&Groups=" + encodeURIComponent(groups)
            + "&Where=" + encodeURIComponent(document.getElementById("where").value));
    }
    load(1);
</script>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>活动管理</h2>
<p><a href="/WeiXinManage/AddActivityControl?MenuCode=<%: ViewData["MenuCode"] %>&appCode=<%: ViewData["appCode"] %>">添加活动</a> <a href="/WeiXinManage/AwardsManageList">奖品中心</a></p>
<form onsubmit="return send('POST', '/WeiXinManage/SetStopActivity', 'srt=' + encodeURIComponent(this.ids.value), done);">活动ID（如["1"]） <input name="ids" /> <button type="submit">停止</button></form>
<form onsubmit="return send('POST', '/WeiXinManage/SetDeteleActivity', 'srt=' + encodeURIComponent(this.ids.value), done);">活动ID（如["1"]） <input name="ids" /> <button type="submit">删除</button></form>
<form onsubmit="return send('POST', '/WeiXinManage/UpdateAward', 'CustomerID=' + this.customer.value + '&ID=' + this.record.value, done);">
    发放奖品：客户ID <input name="customer" /> 中奖记录ID <input name="record" /> <button type="submit">发放</button></form>
<div id="grid"></div>
<p id="message"></p>
<script type="text/javascript">
    function load(page) { return grid("/WeiXinManage/GetActivity?activityIndex=" + page); }
    function done(answer) { document.getElementById("message").textContent = answer; load(1); }
    load(1);
</script>
</asp:Content>

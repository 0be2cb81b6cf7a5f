<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>奖品中心</h2>
<p><a href="#" onclick="return show('');">全部(<%: ViewData["TotalCount"] %>)</a>
    <a href="#" onclick="return show('State-2');">未发放(<%: ViewData["NoGiveOut"] %>)</a>
    <a href="#" onclick="return show('State-1');">已发放(<%: ViewData["HasGiveOut"] %>)</a>
    <a href="#" onclick="return show('State-4');">未使用(<%: ViewData["NoUseAward"] %>)</a>
    <a href="#" onclick="return show('State-3');">问题奖品(<%: ViewData["QuestionAward"] %>)</a></p>
<div id="grid"></div>
<p id="message"></p>
<form onsubmit="return send('POST', '/WeiXinManage/AwardsOperation', 'awardsRecordIDs=' + encodeURIComponent(this.awardsRecordIDs.value)
    + '&awardState=' + this.awardState.value + '&remark=' + encodeURIComponent(this.remark.value), done);">
    记录ID（如[1,2]） <input name="awardsRecordIDs" />
    <select name="awardState"><option value="1">已发放</option><option value="2">未发放</option><option value="3">问题奖品</option><option value="4">未使用</option></select>
    备注 <input name="remark" /> <button type="submit">处理</button></form>
<script type="text/javascript">
    var groups = "";
    function show(g) { groups = g; return load(1); }
    function load(page) { return grid("/WeiXinManage/GetAwardsManageView?CurrentPageIndex=" + page + "&Groups=" + groups); }
    function done(answer) { document.getElementById("message").textContent = answer; load(1); }
    load(1);
</script>
</asp:Content>

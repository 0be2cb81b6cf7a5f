<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>留言管理</h2>
<p><a href="#" onclick="return show('Tab-a');">全部(<%: ViewData["TotalCount"] %>)</a>
    <a href="#" onclick="return show('Tab-n');">未回复(<%: ViewData["noReplyMsg"] %>)</a>
    <a href="#" onclick="return show('Tab-y');">已回复(<%: ViewData["hasReplyMes"] %>)</a>
    <select id="day" onchange="load(1)"><option value="">全部时间</option><option value="Date1">今天</option><option value="Date2">昨天</option>
        <option value="Date3">前天</option><option value="Date4">本周</option><option value="Date5">更早</option></select>
    <a href="#" onclick="return send('POST', '/WeiXinManage/ListennerMaxMessageID', '', news);">有无新留言</a> <span id="news"></span></p>
<div id="grid"></div>
<p id="message"></p>
<form onsubmit="return send('POST', '/WeiXinManage/DeleteMessage', 'condiction=batch&IDs=' + encodeURIComponent(this.IDs.value), done);">
    留言ID（如[1,2]） <input name="IDs" /> <button type="submit">批量删除</button></form>
<script type="text/javascript">
    var tab = "Tab-a", maxID = <%: ViewData["MaxMessageID"] %>;
    function show(t) { tab = t; return load(1); }
    function load(page) {
        var day = document.getElementById("day").value;
        return grid("/WeiXinManage/GetMessageManageView?CurrentPageIndex=" + page + "&Groups=" + tab + (day ? "," + day : ""));
    }
    function done(answer) { document.getElementById("message").textContent = answer; load(1); }
    function news(id) { document.getElementById("news").textContent = id != "no" && id > maxID ? "有新留言" : "没有新留言"; }
    load(1);
</script>
</asp:Content>

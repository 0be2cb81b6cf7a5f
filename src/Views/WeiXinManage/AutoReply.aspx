<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>自动回复</h2>
<p><a href="/WeiXinManage/ADDAutoReply?type=1">被添加自动回复</a> <a href="/WeiXinManage/ADDAutoReply?type=2">添加关键词自动回复</a>
    <a href="/WeiXinManage/ADDAutoReply?type=3">消息自动回复</a> <a href="/WeiXinManage/GetConditions">规则类型</a></p>
<form onsubmit="return send('POST', '/WeiXinManage/ChangeAutoReply', 'autoReplyStr=' + encodeURIComponent(this.ids.value), done);">
    规则ID（如["1","2"]） <input name="ids" /> <button type="submit">删除</button></form>
<div id="grid"></div>
<p id="message"></p>
<script type="text/javascript">
    function load(page) { return grid("/WeiXinManage/GetAutoReply?AutoReplyIndex=" + page + "&Groups=q1"); }
    function done(answer) { document.getElementById("message").textContent = answer; load(1); }
    load(1);
</script>
</asp:Content>

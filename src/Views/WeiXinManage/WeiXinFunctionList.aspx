<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>功能管理</h2>
<form onsubmit="return send('POST', '/WeiXinManage/SetEnabled', 'funvtionIdStr=' + encodeURIComponent(this.ids.value) + '&isEnabledOrDisabled=' + this.state.value, done);">
    功能ID（如["1","2"]） <input name="ids" /> <select name="state"><option value="false">开启</option><option value="true">关闭</option></select> <button type="submit">设置</button></form>
<div id="grid"></div>
<p id="message"></p>
<script type="text/javascript">
    function load(page) { return grid("/WeiXinManage/WeiXinFunctionTable?functionIdex=" + page + "&Groups=q1"); }
    function done(answer) { document.getElementById("message").textContent = answer; load(1); }
    load(1);
</script>
</asp:Content>

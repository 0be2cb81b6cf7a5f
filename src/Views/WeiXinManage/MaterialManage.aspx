<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>素材管理</h2>
<p><a href="#" onclick="return show('d0');">全部</a> <a href="#" onclick="return show('d1');">文字</a> <a href="#" onclick="return show('d2');">单图文</a>
    <a href="#" onclick="return show('d3');">多图文</a> <a href="/WeiXinManage/AddMaterialManages">添加素材</a> <a href="/WeiXinManage/WeiXinHelp01">帮助</a> <a href="/WeiXinManage/WeiXinHelp02">帮助2</a></p>
<form onsubmit="return send('POST', '/WeiXinManage/AllDelectMaterial', 'srt=' + encodeURIComponent(this.ids.value), done);">
    素材ID（如["1","2"]） <input name="ids" /> <button type="submit">删除</button></form>
<% Html.RenderPartial("MaterialForm", "AddMaterialManage"); %>
<div id="grid"></div>
<p id="message"></p>
<script type="text/javascript">
    var tab = "d0";
    function show(t) { tab = t; return load(1); }
    function load(page) { return grid("/WeiXinManage/GetMaterialManage?materialManageIndex=" + page + "&Groups=M,M," + tab); }
    function done(answer) { document.getElementById("message").textContent = answer; load(1); }
    load(1);
</script>
</asp:Content>

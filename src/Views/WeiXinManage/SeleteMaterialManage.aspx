<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>选择素材</h2>
<p><a href="#" onclick="return show('d1');">文字</a> <a href="#" onclick="return show('d2');">单图文</a> <a href="#" onclick="return show('d3');">多图文</a></p>
<div id="grid"></div>
<p id="message"></p>
<script type="text/javascript">
    var tab = "d0";
    function show(t) { tab = t; return load(1); }
    function load(page) { return grid("/WeiXinManage/GetSingleMaterialManage?materialManageIndex=" + page + "&Groups=M,M," + tab); }
    function done(answer) { document.getElementById("message").textContent = answer; load(1); }
    load(1);
</script>
</asp:Content>

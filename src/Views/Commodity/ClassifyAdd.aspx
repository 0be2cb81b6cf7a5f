<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>添加分类</h2>
<form method="post" action="/Commodity/AddCommodity">
    <p>渠道 <select name="selIrrigationDitch" id="channels" onchange="parents()"></select>
       上级分类 <select name="selClassify" id="parent"><option value="0">（无）</option></select>
       名称 <input name="texName" /> SEO标题 <input name="hidClassify" /> <button type="submit">添加</button></p>
</form>
<script type="text/javascript">
    var categories = [];
    function parents() {
        var select = document.getElementById("parent"), code = document.getElementById("channels").value;
        select.length = 1;
        categories.forEach(function (c) { if (c.Code == code) select.add(new Option(c.text, c.value)); });
    }
    send("GET", "/Commodity/GetOpened", null, function (json) {
        JSON.parse(json).forEach(function (o) { document.getElementById("channels").add(new Option(o.Title, o.Code)); });
        send("GET", "/Commodity/GetCommodity", null, function (json) {
            if (json) categories = JSON.parse(json).list;
            parents();
        });
    });
</script>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>运送方式</h2>
<p><a href="/Dispatching/AddTransportation">添加运送方式</a></p>
<div id="grid"></div>
<p id="message"></p>
<form method="post" action="/Dispatching/AllDeleteTransportation">运送方式ID（如["1","2"]） <input name="srt" /> <button type="submit">批量删除</button></form>
<script type="text/javascript">
    function load(page) {
        return grid("/Dispatching/TransportationList?transportationPageIndex=" + page);
    }
    load(1);
</script>
</asp:Content>

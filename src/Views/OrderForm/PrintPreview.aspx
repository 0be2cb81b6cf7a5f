<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>打印预览</h2>
<p>订单 <%: ViewData["expressIDs"] %> <button onclick="return send('POST', '/OrderForm/ChangeOrderPrintState', 'orderIDs=' + encodeURIComponent(JSON.stringify(ids)), function (a) { document.getElementById('message').textContent = a; });">标记已打印</button></p>
<p id="message"></p>
<div id="pages"></div>
<script type="text/javascript">
    var ids = "<%: ViewData["expressIDs"] %>".split(",").filter(function (id) { return id; }).map(Number);
    ids.forEach(function (id) {
        send("GET", "/OrderForm/ExpressPrintTemplate?id=" + id, null, function (html) {
            var page = document.createElement("div");
            page.innerHTML = html;
            document.getElementById("pages").appendChild(page);
        });
    });
</script>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>打印模板 <%: ViewData["templateID"] %></h2>
<p><a href="/Logistics/EditPrintTemplate?ID=<%: ViewData["templateID"] %>">编辑</a></p>
<div id="paper" style="position: relative; border: 1px solid;"></div>
<script type="text/javascript">
    send("GET", "/Logistics/GetTemPalteElement?templateID=<%: ViewData["templateID"] %>", null, function (json) {
        var template = JSON.parse(json), paper = document.getElementById("paper"), names = {};
        template.label.forEach(function (e) { names[e.ID] = e.ElementName; });
        paper.style.width = template.TemplateLength + "px";
        paper.style.height = template.TemplateWidth + "px";
        paper.style.background = "url(" + template.TemplateImgurl + ") no-repeat";
        template.TemplateElement.forEach(function (e) {
            var tip = paper.appendChild(document.createElement("div"));
            tip.style.position = "absolute";
            tip.style.left = e.Offsetx + "px";
            tip.style.top = e.Offsety + "px";
            tip.textContent = names[e.ElementID];
        });
    });
</script>
</asp:Content>

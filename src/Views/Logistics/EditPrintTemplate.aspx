<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.Delivery.Model" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% var template = (Template)ViewData["template"];
   bool self = (string)ViewData["isSysOrSelf"] == "selfTemplate"; %>
<% Html.RenderPartial("Ajax"); %>
<h2>编辑打印模板：<%: template.TemplateName %></h2>
<% if (!self) { %><p>正在使用统一快递面单，只能调整元素位置。</p><% } %>
<form name="edit" method="post" action="/Logistics/EditPrintTemPlate">
    <input type="hidden" name="isSysOrSelf" value="<%: ViewData["isSysOrSelf"] %>" />
    <input type="hidden" name="templateID" value="<%: ViewData["templateID"] %>" />
    <% if (self) { %>
    <p>模板名称 <input name="templateName" value="<%: template.TemplateName %>" /></p>
    <p>快递公司 <select name="expressID" onchange="express(this);">
    <% foreach (LogisticsCompany company in (List<LogisticsCompany>)ViewData["logisticsCompanys"]) { %><option value="<%: company.ID %>"<%= company.ID == (int)ViewData["expressID"] ? " selected" : "" %>><%: company.Name %></option><% } %>
    </select><input type="hidden" name="expressName" value="<%: template.ExpressName %>" /></p>
    <p>面单图片 <input name="picUrl" value="<%: ViewData["templatePic"] %>" /> 宽 <input name="length" value="<%: ViewData["firstPicWidth"] %>" /> 高 <input name="width" value="<%: ViewData["firstPicHeight"] %>" /></p>
    <% } %>
    <p>元素位置（元素ID_x:y，逗号分隔） <input name="sendDatas" size="80" /></p>
    <p><button type="submit">保存</button></p>
</form>
<% if (self) { Html.RenderPartial("Upload", "picUrl"); %>
<form method="post" action="/Logistics/TemplateEdit">
    <input type="hidden" name="ID" value="<%: ViewData["expressID"] %>" />
    只改名称和尺寸：名称 <input name="templateName" value="<%: template.TemplateName %>" />
    宽 <input name="picWidth" value="<%: ViewData["firstPicWidth"] %>" /> 高 <input name="picHeight" value="<%: ViewData["firstPicHeight"] %>" />
    <button type="submit">保存</button>
</form>
<% } %>
<script type="text/javascript">
    var form = document.forms.edit.elements;
    send("GET", "/Logistics/GetTemPalteElement?templateID=<%: ViewData["templateID"] %>", null, function (json) {
        form.namedItem("sendDatas").value = JSON.parse(json).TemplateElement.map(function (e) { return e.ElementID + "_" + e.Offsetx + ":" + e.Offsety; }).join(",");
    });
    function express(select) {
        form.namedItem("expressName").value = select.options[select.selectedIndex].text;
        send("GET", "/Logistics/ExpressNameChanging?ID=" + select.value, null, function (json) {
            var picture = JSON.parse(json);
            form.namedItem("picUrl").value = picture.picPath;
            form.namedItem("length").value = picture.width;
            form.namedItem("width").value = picture.height;
        });
    }
</script>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.Delivery.Model" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>添加自定义打印模板</h2>
<form name="edit" method="post" action="/Logistics/AddSelfTemplate">
    <p>模板名称 <input name="templateName" /></p>
    <p>快递公司 <select name="expressID" onchange="this.form.expressName.value = this.options[this.selectedIndex].text;"><option value="0"></option>
    <% foreach (LogisticsCompany company in (List<LogisticsCompany>)ViewData["logisticsCompanys"]) { %><option value="<%: company.ID %>"><%: company.Name %></option><% } %>
    </select><input type="hidden" name="expressName" /></p>
    <p>面单图片 <input name="selfImgUrl" /> 宽 <input name="picWidth" /> 高 <input name="picHeight" /></p>
    <p>元素位置（元素ID_x:y，逗号分隔） <input name="sendDatas" size="80" /></p>
    <p><button type="submit">保存</button></p>
</form>
<% Html.RenderPartial("Upload", "selfImgUrl"); %>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% var contact = (MIDENIA.MetaData.Security.Model.Contact)ViewData["Contact"]; %>
<h2>平台联系方式</h2>
<form method="post" action="/System/EditContact">
    <p>公司名称 <input name="CompanyName" value="<%: contact.CompanyName %>" /></p>
    <p>联系人 <input name="Contacts" value="<%: contact.Contacts %>" /></p>
    <p>电话 <input name="Tel" value="<%: contact.Tel %>" /></p>
    <p>手机 <input name="Mobile" value="<%: contact.Mobile %>" /></p>
    <p>省ID <input name="ProvinceName" value="<%: contact.ProvinceID %>" />
       市ID <input name="CityName" value="<%: contact.CityID %>" />
       区ID <input name="DistrictName" value="<%: contact.DistrictID %>" /></p>
    <p>地址 <input name="Address" value="<%: contact.Address %>" /></p>
    <p><button type="submit">保存</button></p>
</form>
</asp:Content>

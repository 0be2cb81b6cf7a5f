<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>添加发货地址</h2>
<form method="post" action="/Dispatching/AddMailAddressLogistics">
    <p>联系人 <input name="txtContacts" /> 公司 <input name="txtCompsany" /></p>
    <p><% Html.RenderPartial("Region", ""); %></p>
    <p>地址 <input name="LogisticsPhone" /> 邮编 <input name="txtZipCode" /></p>
    <p>电话 <input name="txtZone" />-<input name="txtTelephone" /> 手机 <input name="txtCellphone" /></p>
    <p><button type="submit">保存</button></p>
</form>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>微信支付</h2>
<p><a href="/DrpSetting/WxPayHelp">设置帮助</a> <a href="/DrpSetting/WxPayIssue">常见问题</a></p>
<form method="post" action="/DrpSetting/EditWxPay">
    <p><label><input type="checkbox" name="isact"<%= (string)ViewData["isact"] == "true" ? " checked=\"checked\"" : "" %> />启用微信支付</label></p>
    <p>PartnerID <input name="PartnerID" value="<%: ViewData["PartnerID"] %>" /></p>
    <p>PartnerKey <input name="PartnerKey" value="<%: ViewData["PartnerKey"] %>" /></p>
    <p>paySignKey <input name="paySignKey" value="<%: ViewData["paySignKey"] %>" /></p>
    <p><button type="submit">保存</button></p>
</form>
</asp:Content>

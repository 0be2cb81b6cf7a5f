<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>添加支付方式</h2>
<form method="post" action="/DrpSetting/AddPayment">
    <p>支付方式 <select name="AlipayType"><option value="Alipay_Wap">支付宝(手机端)</option>
        <option value="Alipay_Standard">支付宝(担保交易)</option><option value="Alipay_Instant">支付宝(即时到帐)</option></select></p>
    <p>支付宝账号 <input name="Account" /></p>
    <p>PID <input name="PID" /></p>
    <p>Key <input name="Key" /></p>
    <p><button type="submit">保存</button></p>
</form>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>微信支付常见问题</h2>
<p>PartnerID、PartnerKey和paySignKey在哪里？开通微信支付后，由微信发到申请时填写的邮箱。</p>
<p>顾客付款失败？检查微信公众平台里填写的支付地址是否与<a href="/DrpSetting/WxPayHelp">设置帮助</a>中列出的店铺地址一致。</p>
<p><a href="/DrpSetting/EditWxPay">返回微信支付设置</a></p>
</asp:Content>

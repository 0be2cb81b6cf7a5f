<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>店铺设置</h2>
<ul>
    <li><a href="/DrpSetting/EditDrpShop">店铺信息</a></li>
    <li><a href="/DrpSetting/PaymentList">支付方式</a></li>
    <li><a href="/DrpSetting/EmailConfigList">邮件服务器</a></li>
    <li><a href="/DrpSetting/SelectTemplate">店铺模板</a></li>
    <li><a href="/DrpSetting/EditWxPay">微信支付</a></li>
</ul>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Mobile.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>会员卡</h2>
<p><a href="/WXCustomerCardMobile/CustomerInfoForm">填写会员资料</a></p>
</asp:Content>

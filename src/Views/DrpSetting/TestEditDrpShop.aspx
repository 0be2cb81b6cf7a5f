<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>店铺信息</h2>
<p><a href="/DrpSetting/EditDrpShop">编辑店铺信息</a></p>
</asp:Content>

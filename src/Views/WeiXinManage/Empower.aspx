<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.WeiXin.Model" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>公众号授权</h2>
<p>服务器地址(URL)：<%: ViewData["DrpUrl"] %></p>
<p>授权回调域名：<%: ViewData["DomainUrl"] %>，<%: ViewData["drpShopDomainUrl"] %></p>
<% Html.RenderPartial("WarrantyForm", (Warranty)ViewData["warranty"] ?? new Warranty()); %>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>微信支付设置帮助</h2>
<p>在微信公众平台的微信支付设置中依次填写店铺的以下地址：</p>
<ol>
<% foreach (string url in (List<string>)ViewData["UrlList"]) { %>
    <li><%: url %></li>
<% } %>
</ol>
<p><a href="/DrpSetting/EditWxPay">返回微信支付设置</a></p>
</asp:Content>

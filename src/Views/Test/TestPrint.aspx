<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>打印测试</h2>
<p>这一页用于试打印：<button onclick="window.print();">打印</button></p>
</asp:Content>

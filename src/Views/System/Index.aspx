<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>系统设置</h2>
<p><a href="/System/SystemContact">平台联系方式</a></p>
</asp:Content>

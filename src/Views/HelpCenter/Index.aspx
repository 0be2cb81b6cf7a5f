<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>帮助中心</h2>
<p><a href="/HelpCenter/HelpCenterList?appCode=<%: Request["appCode"] ?? "C001" %>">帮助中心</a></p>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>专栏</h2>
<p><a href="/ArticleGroup/ArticleGroupEdit?appCode=<%: Request["appCode"] ?? "C001" %>">专栏</a></p>
</asp:Content>

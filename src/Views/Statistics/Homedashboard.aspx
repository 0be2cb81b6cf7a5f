<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>首页</h2>
<p><%: ((MIDENIA.MetaData.Security.Model.User)ViewData["user"]).UserCode %>，欢迎使用。</p>
</asp:Content>

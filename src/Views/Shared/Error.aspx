<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage<System.Web.Mvc.HandleErrorInfo>" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>处理请求时出错</h2>
<p><%: Model.Exception.Message %></p>
</asp:Content>

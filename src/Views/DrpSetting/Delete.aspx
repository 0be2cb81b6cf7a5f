<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>删除设置</h2>
<form method="post" action="/DrpSetting/Delete/<%: ViewContext.RouteData.Values["id"] %>"><button type="submit">删除</button></form>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>修改设置</h2>
<form method="post" action="/DrpSetting/Edit/<%: ViewContext.RouteData.Values["id"] %>"><button type="submit">保存</button></form>
</asp:Content>

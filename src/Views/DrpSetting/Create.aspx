<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>新建设置</h2>
<form method="post" action="/DrpSetting/Create"><button type="submit">保存</button></form>
</asp:Content>

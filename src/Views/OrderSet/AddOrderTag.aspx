<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>新增标签</h2>
<form method="post" action="/OrderSet/TagAddUpdate">标签（如{"Name":"加急"}） <input name="orderTag" /> <button type="submit">新增</button></form>
</asp:Content>

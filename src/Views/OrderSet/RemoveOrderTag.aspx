<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>删除标签</h2>
<form method="post" action="/OrderSet/TagDelete">标签（如{"ID":1}） <input name="orderTag" /> <button type="submit">删除</button></form>
</asp:Content>

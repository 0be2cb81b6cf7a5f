<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>添加图片（双列）</h2>
<% Html.RenderPartial("ImageTextForm"); %>
</asp:Content>

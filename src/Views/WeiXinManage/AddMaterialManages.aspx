<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>添加素材</h2>
<p><%: ViewData["refresh"] %></p>
<% Html.RenderPartial("MaterialForm", "AddMaterialManage"); %>
</asp:Content>

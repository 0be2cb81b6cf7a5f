<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>商品已保存</h2>
<p><a href="/Product/Index">商品列表</a> | <a href="/Product/AddProduct">继续发布商品</a></p>
</asp:Content>

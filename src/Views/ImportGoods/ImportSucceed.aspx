<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>导入成功</h2>
<p>导入商品 <%: Session["SucceedCount"] %> 个。<a href="/Product/Index">商品列表</a></p>
</asp:Content>

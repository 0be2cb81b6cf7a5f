<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.Product.Model" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% var product = (Product)ViewData["Product"]; %>
<h2>微名片</h2>
<% if (product == null) { %><p>没有这个商品</p><% } else { %>
<p><%: product.Name %>（<%: product.OuterCode %>） ￥<%: product.SalesPrice %> 库存 <%: product.Stock %></p>
<% if (!string.IsNullOrEmpty(product.DefaultImageData)) { %><p><img src="<%: product.DefaultImageData %>" alt="" width="200" /></p><% } %>
<% } %>
</asp:Content>

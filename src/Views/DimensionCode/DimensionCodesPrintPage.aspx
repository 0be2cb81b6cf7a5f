<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% var specs = (List<MIDENIA.MetaData.Product.Messaging.SpecResult>)ViewData["specResults"]; %>
<h2><img src="<%: ViewData["imgUrl"] %>" alt="" /> 商品二维码</h2>
<p>商城：<%: ViewData["siteUrl"] %></p>
<% foreach (var product in (List<MIDENIA.App.BMC.UI.ViewModels.WeiXin.ProductInfo>)ViewData["productInfos"]) { %>
<h3><%: product.ProductName %> <img src="<%: product.ImgUrl %>" alt="" height="60" /></h3>
<table border="1">
    <tr><th>规格</th><th>售价</th><th>二维码</th></tr>
    <% foreach (var spec in specs.Where(s => s.ProductID == product.ProductID)) { %>
    <tr><td><%: spec.Specification %></td><td><%: spec.SalesPrice %></td><td><img src="/DimensionCode/GetDimensionCodes?productDetailID=<%: spec.ProductDetailID %>" alt="" /></td></tr>
    <% } %>
</table>
<% } %>
</asp:Content>

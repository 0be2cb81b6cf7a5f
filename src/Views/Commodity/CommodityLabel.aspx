<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>商品关键字维护</h2>
<p><a href="/Commodity/CommodityProduction">品牌管理</a> <a href="/Commodity/CommodityClassify">店铺分类</a></p>
</asp:Content>

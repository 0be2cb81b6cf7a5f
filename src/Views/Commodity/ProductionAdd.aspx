<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>添加品牌</h2>
<p>空白品牌：<%: ViewData["ProductLineView"] %></p>
<form method="post" action="/Commodity/AddProductLine">
    <p>名称 <input name="txtProduct" /> 售价比例 <input name="txtSalesPriceRate" /> ~ <input name="txtSalesPriceRate1" />
       批发价比例 <input name="txtWholeSalePriceRate" /> 分销价比例 <input name="txtDistributionPriceRate" /> <button type="submit">添加</button></p>
</form>
</asp:Content>

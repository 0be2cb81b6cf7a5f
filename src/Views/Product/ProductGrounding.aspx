<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage<MIDENIA.App.BMC.UI.ViewModels.Product.ProductPriceViewModel>" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>上架商品 <%: Model.ProductID %>，售价 <%: Model.SalesPrice %></h2>
<table><tr><th>店铺</th><th>渠道</th><th>昵称</th></tr>
<% foreach (var shop in Model.shops) { %><tr><td><%: shop.Title %></td><td><%: shop.ChannelCode %></td><td><%: shop.Account %></td></tr><% } %>
</table>
<form method="post" action="/Product/SetProductOnSale"><input type="hidden" name="productLineID" value="-1" />
    各渠道的售价比例 <input name="setOnSaleRequestStr" size="90" value='{"MultiProductID":[<%: Model.ProductID %>],"ChannelPriceRates":[{"ChannelCode":"C001","Rate":1}]}' /> <button>上架</button></form>
<form method="post" action="/Product/IsOutOfDate"><input type="hidden" name="multiIDStr" value="[<%: Model.ProductID %>]" />店铺授权检查 渠道 <input name="channelCode" value="PLATFORM" /> <button>检查</button></form>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage<MIDENIA.App.BMC.UI.ViewModels.Product.ProductPriceViewModel>" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>上架商品 <%: Model.ProductID %>，售价 <%: Model.SalesPrice %></h2>
<table border="1"><tr><th>渠道</th><th>店铺</th><th>昵称</th><th>店铺ID</th></tr>
<% foreach (var shop in Model.shops) { %><tr><td><%: shop.ChannelCode %></td><td><%: shop.Title %></td><td><%: shop.Account %></td>
    <td><a href="/ImportGoods/GetThisChannelTaobaoSid?channelCode=<%: shop.ChannelCode %>">查看</a></td></tr><% } %>
</table>
<form method="post" action="/Product/SetProductOnSale"><input type="hidden" name="productLineID" value="-1" />
    各渠道的售价比例 <input name="setOnSaleRequestStr" size="90" value='{"MultiProductID":[<%: Model.ProductID %>],"ChannelPriceRates":[{"ChannelCode":"C001","Rate":1}]}' /> <button>上架</button></form>
</asp:Content>

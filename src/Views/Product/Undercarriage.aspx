<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.Market.Model" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>下架商品</h2>
<table><tr><th>店铺</th><th>渠道</th><th>昵称</th></tr>
<% foreach (Shop shop in (List<Shop>)ViewData["list"]) { %><tr><td><%: shop.Title %></td><td><%: shop.ChannelCode %></td><td><%: shop.Account %></td></tr><% } %>
</table>
<form method="post" action="/Product/SetProductInStock">商品 <input name="multiIDStr" value="[]" /> 渠道 <input name="multiCodeStr" value='["C001"]' /> <button>下架</button></form>
</asp:Content>

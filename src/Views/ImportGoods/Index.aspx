<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.Market.Model" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>导入淘宝商品</h2>
<table border="1"><tr><th>渠道</th><th>店铺</th><th>昵称</th><th></th></tr>
<% foreach (Shop shop in (List<Shop>)ViewData["list"]) { %>
<tr><td><%: shop.ChannelCode %></td><td><%: shop.Title %></td><td><%: shop.Account %></td><td><a href="/ImportGoods/Import?id=<%: shop.ChannelCode %>">导入</a></td></tr>
<% } %>
</table>
</asp:Content>

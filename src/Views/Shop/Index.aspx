<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.Market.Model" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% var outOfDate = (Dictionary<string, string>)ViewData["outOfDate"]; %>
<h2>淘宝店铺</h2>
<table border="1"><tr><th>ID</th><th>渠道</th><th>店铺</th><th>昵称</th><th>淘宝用户ID</th><th>授权时间</th><th>授权</th><th></th></tr>
<% foreach (Shop shop in (List<Shop>)ViewData["list"]) { %>
<tr><td><%: shop.ID %></td><td><%: shop.ChannelCode %></td><td><%: shop.Title %></td><td><%: shop.Account %></td><td><%: shop.ShopID %></td>
    <td><%: shop.CreateData %></td><td><%: outOfDate[shop.ChannelCode] == "true" ? "已过期" : "有效" %></td>
    <td><form method="post" action="/Shop/DeleteShop"><input type="hidden" name="shopID" value="<%: shop.ID %>" /><button>删除</button></form></td></tr>
<% } %>
</table>
<p><a href="/Shop/GenerateChannelCode">生成新渠道代码</a></p>
<p>淘宝授权后回到 http://<%: ViewData["host"] %>/Shop/ShopAuthorize?code=渠道代码，重新授权后回到 http://<%: ViewData["host"] %>/Shop/Attestation?code=渠道代码。</p>
</asp:Content>

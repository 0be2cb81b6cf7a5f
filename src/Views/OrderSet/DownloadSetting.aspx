<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>下载设置</h2>
<table border="1">
    <tr><th>渠道</th><th>店铺</th><th>昵称</th></tr>
    <% foreach (var shop in (List<MIDENIA.MetaData.Market.Model.Shop>)ViewData["list"]) { %>
    <tr><td><%: shop.ChannelCode %></td><td><%: shop.Title %></td><td><%: shop.Account %></td></tr>
    <% } %>
</table>
<p>每项的格式 <%: ViewData["json"] %></p>
<form method="post" action="/OrderSet/SaveDownloadSetting">当前设置 <textarea name="objList" cols="80"><%: ViewData["currentSetting"] %></textarea> <button type="submit">保存</button></form>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>常规设置</h2>
<table border="1">
    <tr><th>渠道</th><th>店铺</th><th>昵称</th></tr>
    <% foreach (var shop in (List<MIDENIA.MetaData.Market.Model.Shop>)ViewData["list"]) { %>
    <tr><td><%: shop.ChannelCode %></td><td><%: shop.Title %></td><td><%: shop.Account %></td></tr>
    <% } %>
</table>
<form method="post" action="/OrderSet/SaveDownloadSetting">下载设置（数组，每项如 <%: ViewData["json"] %>） <textarea name="objList" cols="60">[<%: ViewData["json"] %>]</textarea> <button type="submit">保存</button></form>
<form method="post" action="/OrderSet/TagAddUpdate">标签 <textarea name="orderTag" cols="60"><%: ViewData["tagJson"] %></textarea> <button type="submit">保存标签</button></form>
<form method="post" action="/OrderSet/AddGroups">条件分组 <textarea name="groupView" cols="60"><%: ViewData["GroupView"] %></textarea> <button type="submit">新增分组</button></form>
<p>条件取值的格式 <%: ViewData["GroupValue"] %></p>
</asp:Content>

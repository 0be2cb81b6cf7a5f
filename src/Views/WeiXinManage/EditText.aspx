<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.Portal.WeiXin.ViewModels" %>
<%@ Import Namespace="V5ESB.Utilities" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% var view = (ImageTextSettingsView)ViewData["imageTextSettingsView"]; %>
<h2>编辑自动回复（类型 <%: ViewData["type"] %>）</h2>
<% Html.RenderPartial("FunctionList", ViewData["FunctionType"]); %>
<p>类型（Conditions）：1 <%: ViewData["Conditions1"] %>，2 关键词自动回复，3 <%: ViewData["Conditions3"] %>；MaterialManageID为回复的素材，关键词以逗号分隔。
    <a href="/WeiXinManage/SeleteMaterialManage">选择素材</a></p>
<table border="1">
    <tr><th>回复素材ID</th><th>标题</th><th>文字</th></tr>
    <% foreach (var material in view.imageTexts) { %>
    <tr><td><%: material.ID %></td><td><%: material.Title %></td><td><%: material.Text %></td></tr>
    <% } %>
</table>
<form method="post" action="/WeiXinManage/UpdateAutoReply">
    <input type="hidden" name="ID" value="<%: view.autoresponderSettings.ID %>" />
    <textarea name="autoresponderSettings" rows="6" cols="100"><%: view.autoresponderSettings.ToJson() %></textarea><br />
    关键词 <input name="MaterialPlus" value="<%: ViewData["MaterialPlus"] %>" /> <button type="submit">保存</button></form>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>添加自动回复（类型 <%: ViewData["type"] %>）</h2>
<% Html.RenderPartial("FunctionList", ViewData["FunctionType"]); %>
<p>类型（Conditions）：1 <%: ViewData["Conditions1"] %>，2 关键词自动回复，3 <%: ViewData["Conditions3"] %>；MaterialManageID为回复的素材，关键词以逗号分隔。
    <a href="/WeiXinManage/SeleteMaterialManage">选择素材</a></p>
<form method="post" action="/WeiXinManage/ADDAutoReply">
    <textarea name="autoresponderSettings" rows="6" cols="100"><%: ViewData["autoresponderSettings"] %></textarea><br />
    关键词 <input name="MaterialPlus" /> <button type="submit">保存</button></form>
</asp:Content>

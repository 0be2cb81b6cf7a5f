<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>专栏</h2>
<form method="post" action="/ArticleGroup/ArticleGroupEdit">
    <input type="hidden" name="articleID" value="<%: ViewData["articleID"] %>" />
    <p>标题 <input name="title" value="<%: ViewData["title"] %>" /></p>
    <p><textarea name="content" rows="10" cols="80"><%: ViewData["content"] %></textarea></p>
    <button type="submit">保存</button>
</form>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% var article = (MIDENIA.MetaData.DRP.Model.Article)ViewData["article"]; %>
<h2>修改帮助文章</h2>
<form method="post" action="/HelpCenter/EditHelpCenter">
    <input type="hidden" name="articleID" value="<%: article.ID %>" />
    <p>标题 <input name="title" value="<%: article.Title %>" /> 排序 <input name="sortOrder" value="<%: ViewData["sortOrder"] %>" /></p>
    <p><textarea name="content" rows="10" cols="80"><%: article.Content %></textarea></p>
    <button type="submit">保存</button>
</form>
</asp:Content>

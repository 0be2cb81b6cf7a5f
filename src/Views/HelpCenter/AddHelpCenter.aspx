<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>添加帮助文章</h2>
<form method="post" action="/HelpCenter/AddHelpCenter">
    <p>分类 <select name="sysGroupID"><% foreach (var group in (IEnumerable<MIDENIA.MetaData.DRP.Model.SysGroup>)ViewData["sysGroups"]) { %><option value="<%: group.ID %>"><%: group.Name %></option><% } %></select>
       标题 <input name="title" /> 排序 <input name="sortOrder" value="0" /></p>
    <p><textarea name="content" rows="10" cols="80"></textarea></p>
    <button type="submit">添加</button>
</form>
</asp:Content>

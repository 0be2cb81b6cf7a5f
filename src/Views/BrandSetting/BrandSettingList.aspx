<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>品牌设置</h2>
<p><a href="/BrandSetting/AddBrandSetting?appCode=<%: Request["appCode"] %>">添加品牌</a></p>
<table border="1">
    <tr><th>文章ID</th><th>品牌</th><th></th></tr>
    <% foreach (var group in (List<MIDENIA.MetaData.DRP.Model.ArticleGroup>)ViewData["articleGroups"]) { %>
    <tr><td><%: group.ArticleID %></td><td><%: group.Title %></td>
        <td><a href="/BrandSetting/BrandSettingEdit?articleID=<%: group.ArticleID %>">修改</a>
            <form method="post" action="/BrandSetting/DeleteBrandSetting"><input type="hidden" name="articleID" value="<%: group.ArticleID %>" /><button type="submit">删除</button></form></td></tr>
    <% } %>
</table>
<form method="post" action="/BrandSetting/DeleteBrandSetting">文章ID（如1,2） <input name="IDs" /> <button type="submit">批量删除</button></form>
</asp:Content>

<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.DRP.Report.HelpDoc>>" %>
<table border="1">
    <tr><th>ID</th><th>标题</th><th>分类</th><th>排序</th><th>修改时间</th><th></th></tr>
    <% foreach (var doc in Model.DataSource) { %>
    <tr>
        <td><%: doc.ArticleID %></td><td><%: doc.Title %></td><td><%: doc.GroupName %></td><td><%: doc.SortOrder %></td><td><%: doc.DateModified %></td>
        <td><a href="/HelpCenter/EditHelpCenter?articleID=<%: doc.ArticleID %>">修改</a>
            <a href="#" onclick="return call('/HelpCenter/DeleteHelperCenter?condiction=single&IDs=<%: doc.ArticleID %>');">删除</a></td>
    </tr>
    <% } %>
</table>
<% Html.RenderPartial("Pager", Model.TotalRecords); %>

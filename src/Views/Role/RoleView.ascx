<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.Security.Model.Role>>" %>
<table border="1">
    <tr><th>ID</th><th>角色名称</th><th>状态</th><th></th></tr>
    <% foreach (var role in Model.DataSource) { %>
    <tr>
        <td><%: role.ID %></td><td><%: role.RoleName %></td><td><%: role.Status %></td>
        <td><a href="#" onclick="return edit(<%: role.ID %>);">编辑</a>
            <form method="post" action="/Role/DeleteRole"><input type="hidden" name="roleID" value="<%: role.ID %>" /><button type="submit">删除</button></form></td>
    </tr>
    <% } %>
</table>
<p>共 <%: Model.TotalRecords %> 条
    <% for (int page = 1; page <= (Model.TotalRecords + 14) / 15; page++) { %><a href="#" onclick="return load(<%: page %>);"><%: page %></a> <% } %></p>

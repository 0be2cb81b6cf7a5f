<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.Security.Report.UserReport>>" %>
<table border="1">
    <tr><th>ID</th><th>用户名</th><th>角色</th><th>状态</th><th>最后登录</th><th></th></tr>
    <% foreach (var user in Model.DataSource) { %>
    <tr>
        <td><%: user.ID %></td><td><%: user.UserCode %></td><td><%: user.RoleName %></td>
        <td><%: user.Status == "F" ? "冻结" : "正常" %></td><td><%: user.DateLogined %></td>
        <td><a href="/User/EditUser/<%: user.ID %>">编辑</a> <a href="/User/DeleteUserSingle?id=<%: user.ID %>">删除</a></td>
    </tr>
    <% } %>
</table>
<p>共 <%: Model.TotalRecords %> 条，第 <%: Model.CurrentPageIndex %> 页
    <a href="#" onclick="return load(<%: Math.Max(Model.CurrentPageIndex - 1, 1) %>);">上一页</a>
    <a href="#" onclick="return load(<%: Model.CurrentPageIndex + 1 %>);">下一页</a></p>

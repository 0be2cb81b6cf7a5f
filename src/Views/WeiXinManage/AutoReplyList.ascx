<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.WeiXin.Model.AutoresponderSettings>>" %>
<p>全部 <%: ViewData["all"] %> 条</p>
<table border="1">
    <tr><th>ID</th><th>规则名</th><th>类型</th><th>回复素材ID</th><th></th></tr>
    <% foreach (var rule in Model.DataSource) { %>
    <tr><td><%: rule.ID %></td><td><%: rule.Name %></td><td><%: rule.Conditions %></td><td><%: rule.MaterialManageID %></td>
        <td><a href="/WeiXinManage/EditText?ID=<%: rule.ID %>&Type=<%: rule.Conditions %>">编辑</a></td></tr>
    <% } %>
</table>
<% Html.RenderPartial("Pager", Model.TotalRecords); %>

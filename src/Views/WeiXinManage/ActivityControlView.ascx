<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.WeiXin.Model.ActivityAwards>>" %>
<table border="1">
    <tr><th>ID</th><th>活动</th><th>类型</th><th>开始</th><th>结束</th><th>图文素材</th><th></th></tr>
    <% foreach (var activity in Model.DataSource) { %>
    <tr><td><%: activity.ID %></td><td><%: activity.AwardsName %></td><td><%: activity.ActivityTypeName %></td><td><%: activity.StartDate %></td><td><%: activity.FinishDate %></td>
        <td><%: activity.MaterialManageID %></td><td><a href="/WeiXinManage/UpdateActivityControl?id=<%: activity.ID %>">修改</a></td></tr>
    <% } %>
</table>
<% Html.RenderPartial("Pager", Model.TotalRecords); %>

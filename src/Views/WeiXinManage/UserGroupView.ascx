<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.WeiXin.Report.UserGroupReport>>" %>
<table border="1">
    <tr><th>ID</th><th>OpenID</th><th>昵称</th><th>分组</th><th>城市</th><th>关注时间</th><th></th></tr>
    <% foreach (var user in Model.DataSource) { %>
    <tr>
        <td><%: user.ID %></td><td><%: user.WeiXinOpenID %></td><td><%: user.NickName %></td><td><%: user.GroupName ?? "未分组" %></td>
        <td><%: user.City %></td><td><%: user.SubscribeTime %></td>
        <td><a href="/WeiXinManage/WeiXinUserinfoDetail?openID=<%: user.WeiXinOpenID %>">详情</a></td>
    </tr>
    <% } %>
</table>
<% Html.RenderPartial("Pager", Model.TotalRecords); %>

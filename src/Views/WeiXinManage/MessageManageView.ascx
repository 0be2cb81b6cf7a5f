<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.WeiXin.Report.MessageManageReport>>" %>
<p>今天 <%: ViewData["Today"] %>，昨天 <%: ViewData["Yesterday"] %>，前天 <%: ViewData["BeforeThirdDay"] %>，本周 <%: ViewData["ThisWeek"] %>，更早 <%: ViewData["Earlier"] %></p>
<table border="1">
    <tr><th>ID</th><th>粉丝</th><th>留言</th><th>时间</th><th>回复</th><th></th></tr>
    <% foreach (var message in Model.DataSource) { %>
    <tr>
        <td><%: message.LeaveMessageID %></td><td><%: message.NickName %></td><td><%: message.Content %></td><td><%: message.CreateDate %></td>
        <td><%: message.ID.HasValue ? "已回复" : "未回复" %></td>
        <td><a href="/WeiXinManage/MessageManageDetail?userInfoID=<%: message.UserInfoID %>">详情</a>
            <a href="#" onclick="return send('POST', '/WeiXinManage/DeleteMessage', 'condiction=single&IDs=<%: message.LeaveMessageID %>', done);">删除</a></td>
    </tr>
    <% } %>
</table>
<% Html.RenderPartial("Pager", Model.TotalRecords); %>

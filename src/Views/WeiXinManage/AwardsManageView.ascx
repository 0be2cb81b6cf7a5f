<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.WeiXin.Model.AwardsManageView>>" %>
<table border="1">
    <tr><th>ID</th><th>活动</th><th>奖项</th><th>奖品</th><th>粉丝</th><th>收货人</th><th>状态</th><th>备注</th><th>中奖时间</th><th>发放时间</th></tr>
    <% foreach (var record in Model.DataSource) { %>
    <tr>
        <td><%: record.ID %></td><td><%: record.ActivityName %></td><td><%: record.AwardGrade %></td><td><%: record.AwardName %></td>
        <td><%: record.NickName %></td><td><%: record.Name %> <%: record.Moblie %> <%: record.AddressInfo %></td>
        <td><%: new[] { "未中奖", "已发放", "未发放", "问题奖品", "未使用" }[record.AwardState] %></td><td><%: record.Remark %></td><td><%: record.CreateDate %></td><td><%: record.GiveOutAwardDate %></td>
    </tr>
    <% } %>
</table>
<% Html.RenderPartial("Pager", Model.TotalRecords); %>

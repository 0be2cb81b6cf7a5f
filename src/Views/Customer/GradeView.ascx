<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.Customer.Model.Grade>>" %>
<table border="1">
    <tr><th>ID</th><th>名称</th><th>销售类型</th><th>渠道</th><th>消费金额</th><th>消费次数</th><th>折扣</th><th>默认</th><th>修改时间</th><th></th></tr>
    <% foreach (var grade in Model.DataSource) { %>
    <tr>
        <td><%: grade.ID %></td><td><%: grade.Name %></td><td><%: grade.SaleType == 7 ? "分销" : "直销" %></td><td><%: grade.ChannelCode %></td>
        <td><%: grade.ConsumeAmount %></td><td><%: grade.ConsumeTimes %></td><td><%: grade.DiscountRate %></td><td><%: grade.IsDefault ? "是" : "否" %></td>
        <td><%: grade.DateModified %></td>
        <td><a href="/Customer/EditGrade/<%: grade.ID %>">修改</a> <a href="#" onclick="return call('/Customer/DeleteSingle?GradeID=<%: grade.ID %>');">删除</a></td>
    </tr>
    <% } %>
</table>

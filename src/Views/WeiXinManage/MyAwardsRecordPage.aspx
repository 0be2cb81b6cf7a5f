<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Mobile.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.WeiXin.Model" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>我的奖品（<%: ViewData["awardCount"] %>）</h2>
<table border="1">
    <tr><th>活动</th><th>奖项</th><th>奖品</th><th>收货人</th><th>中奖时间</th></tr>
    <% foreach (AwardRecord record in (List<AwardRecord>)ViewData["awardRecord"]) { %>
    <tr><td><%: record.ActivityName %></td><td><%: record.AwardGrade %></td><td><%: record.AwardName %></td>
        <td><%: record.Name %> <%: record.AddressInfo %></td><td><%: record.CreateDate %></td></tr>
    <% } %>
</table>
<% if (ViewData["Url"] != null) { %><p><a href="<%: ViewData["Url"] %>?key=<%: ViewData["activityType"] %>&openID=<%: ViewData["openID"] %>">返回活动</a></p><% } %>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>图片分组</h2>
<table border="1">
    <tr><th>ID</th><th>分组</th><th>渠道</th><th></th></tr>
    <% foreach (var group in (List<MIDENIA.MetaData.DRP.Model.SysGroup>)ViewData["SysGroups"]) { %>
    <tr><td><%: group.ID %></td><td><%: group.Name %></td><td><%: group.ChannelCode %></td><td><a href="/ImageGroup/ImageGroupEdit?SysGroupID=<%: group.ID %>">编辑</a></td></tr>
    <% } %>
</table>
</asp:Content>

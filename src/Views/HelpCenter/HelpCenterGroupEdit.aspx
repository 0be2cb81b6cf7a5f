<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% var groups = (List<MIDENIA.MetaData.DRP.Model.SysGroup>)ViewData["sysGroups"] ?? new List<MIDENIA.MetaData.DRP.Model.SysGroup>(); %>
<h2>帮助分类</h2>
<table border="1">
    <tr><th>ID</th><th>分类</th><th>排序</th></tr>
    <% foreach (var group in groups) { %><tr><td><%: group.ID %></td><td><%: group.Name %></td><td><%: group.SortOrder %></td></tr><% } %>
</table>
<form method="post" action="/HelpCenter/HelpCenterGroupEdit">
    <input type="hidden" name="appCode" value="<%: Request["appCode"] %>" />
    <p>删除的分类ID（如[1,2]） <input name="delSendDatas" value="[]" /></p>
    <p>全部分类，依次为"名称_ID"，新分类ID为-1 <input name="eidtorAddSendDatas" size="60" value="<%: string.Join("|", groups.Select(g => g.Name + "_" + g.ID)) %>" /></p>
    <p>查重的名称 <input name="checkRepeatDatas" size="60" value="<%: string.Join("|", groups.Select(g => g.Name)) %>" /></p>
    <button type="submit">保存</button>
</form>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>帮助中心</h2>
<p><a href="/HelpCenter/AddHelpCenter?appCode=<%: ViewData["channelCode"] %>">添加文章</a> <a href="/HelpCenter/HelpCenterGroupEdit?appCode=<%: ViewData["channelCode"] %>">编辑分类</a></p>
<p><a href="#" onclick="group = ''; return load(1);">全部（<%: ViewData["AllCount"] %>）</a>
<% var counts = ((string)ViewData["returnStrs"]).Split('|'); foreach (var item in (List<MIDENIA.MetaData.DRP.Model.SysGroup>)ViewData["sysGroups"]) { %>
    <a href="#" onclick="group = ',Group-<%: item.ID %>'; return load(1);"><%: item.Name %>（<%: counts.First(c => c.StartsWith(item.ID + ",")).Split(',')[1] %>）</a>
<% } %></p>
<p>分类排序：<% foreach (var item in (List<MIDENIA.MetaData.DRP.Model.SysGroup>)ViewData["sysGroupEdits"] ?? new List<MIDENIA.MetaData.DRP.Model.SysGroup>()) { %><%: item.Name %> <% } %></p>
<div id="grid"></div>
<p id="message"></p>
<form method="post" action="/HelpCenter/DeleteHelperCenter">文章ID（如[1,2]） <input name="IDs" /> <button type="submit">批量删除</button></form>
<script type="text/javascript">
    var group = "";
    function load(page) {
        return grid("/HelpCenter/GetHelperCenterView?CurrentPageIndex=" + page + "&Where=&Groups=AppCode-<%: ViewData["channelCode"] %>" + group);
    }
    load(1);
</script>
</asp:Content>

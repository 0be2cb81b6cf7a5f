<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.WeiXin.Model" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<% var groups = (List<UserGroup>)ViewData["userGroups"];
   var counts = ((string)ViewData["returnStrs"]).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).ToDictionary(x => x.Split(',')[0], x => x.Split(',')[1]); %>
<h2>粉丝管理（粉丝 <%: ViewData["totalCount"] %> 人，注册客户 <%: ViewData["Usercount"] %> 人）</h2>
<p><a href="#" onclick="return show('');">全部</a>
    <% foreach (UserGroup group in groups) { %><a href="#" onclick="return show('Group-<%: group.ID %>');"><%: group.GroupName %>(<%: counts[group.ID.ToString()] %>)</a> <% } %>
    <a href="#" onclick="return show('Group-0');">未分组(<%: ViewData["noGroupingCount"] %>)</a></p>
<div id="grid"></div>
<p id="message"></p>
<form onsubmit="return post(this, '/WeiXinManage/AddWeiXinUserToUserGroup');">粉丝ID（如[1,2]） <input name="weiXinUserIDs" />
    <select name="userGroupID"><% foreach (UserGroup group in groups) { %><option value="<%: group.ID %>"><%: group.GroupName %></option><% } %></select>
    <button type="submit">移入分组</button></form>
<form onsubmit="return post(this, '/WeiXinManage/EditUserMessage');">粉丝ID（如[1,2]） <input name="weiXinUserIDs" /> <button type="submit">从微信更新资料</button></form>
<form onsubmit="return post(this, '/WeiXinManage/SendBatchMessage');">粉丝OpenID（如["o1","o2"]） <input name="weiXinOpenIDs" />
    消息 <input name="messageContent" /> <button type="submit">发送</button></form>
<script type="text/javascript">
    var groups = "";
    function show(g) { groups = g; return load(1); }
    function load(page) { return grid("/WeiXinManage/GetUserGroupView?CurrentPageIndex=" + page + "&Groups=" + groups); }
    function post(form, url) {
        var data = [].map.call(form.elements, function (e) { return e.name ? e.name + "=" + encodeURIComponent(e.value) : ""; }).join("&");
        return send("POST", url, data, function (answer) { document.getElementById("message").textContent = answer; load(1); });
    }
    load(1);
</script>
</asp:Content>

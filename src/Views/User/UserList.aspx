<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.Security.Model" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>用户管理（共 <%: ViewData["totalCount"] %> 个用户）</h2>
<p><a href="/User/AddUser">添加用户</a></p>
<form onsubmit="return load(1);">
    用户名 <input id="userName" />
    角色 <select id="Groups"><option value="">全部</option>
    <% foreach (Role role in (List<Role>)ViewData["Roles"]) { %><option value="RoleID-<%: role.ID %>"><%: role.RoleName %></option><% } %>
    </select>
    <button type="submit">查询</button>
</form>
<div id="grid"></div>
<form method="post" action="/User/DeleteUsers">
    用户ID（逗号分隔） <input name="IDs" />
    <button type="submit">删除</button>
    <button type="submit" formaction="/User/FreezeUsers">冻结</button>
    <button type="submit" formaction="/User/UNFreezeUsers">解冻</button>
</form>
<form method="post" action="/User/DeleteAll">
    <button type="submit">全部删除</button>
    <button type="submit" formaction="/User/FreezeAll">全部冻结</button>
    <button type="submit" formaction="/User/UNFreezeAll">全部解冻</button>
</form>
<script type="text/javascript">
    function load(page) {
        var name = document.getElementById("userName").value.replace(/'/g, "''");
        var where = name ? "UserCode LIKE '%" + name + "%'" : "";
        var x = new XMLHttpRequest();
        x.open("GET", "/User/GetUserView?CurrentPageIndex=" + page + "&Where=" + encodeURIComponent(where)
            + "&Groups=" + encodeURIComponent(document.getElementById("Groups").value));
        x.setRequestHeader("X-Requested-With", "XMLHttpRequest");
        x.onload = function () { document.getElementById("grid").innerHTML = x.responseText; };
        x.send();
        return false;
    }
    load(1);
</script>
</asp:Content>

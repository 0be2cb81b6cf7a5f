<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>角色管理（共 <%: ViewData["totalCount"] %> 个角色）</h2>
<p><a href="/Role/AddRole">添加角色</a></p>
<div id="grid"></div>
<form method="post" action="/Role/DeleteRoles">角色ID（逗号分隔） <input name="IDs" /> <button type="submit">删除</button></form>
<h3>编辑角色</h3>
<form onsubmit="return save();">
    <input type="hidden" id="EditRoleID" />
    <p>角色名称 <input id="EditRoleName" /></p>
    <% Html.RenderPartial("MenuTree"); %>
    <p><button type="submit">保存</button> <span id="message"></span></p>
</form>
<script type="text/javascript">
    function load(page) {
        send("GET", "/Role/GetRoleView?CurrentPageIndex=" + page, null, function (html) { document.getElementById("grid").innerHTML = html; });
        return false;
    }
    function edit(id) {
        send("GET", "/Role/EditRole?roleId=" + id, null, function (json) {
            var role = JSON.parse(json);
            document.getElementById("EditRoleID").value = role.ID;
            document.getElementById("EditRoleName").value = role.RoleName;
        });
        loadTrees(id);
        return false;
    }
    function save() {
        send("POST", "/Role/EditRole", "EditRoleID=" + document.getElementById("EditRoleID").value
            + "&EditRoleName=" + encodeURIComponent(document.getElementById("EditRoleName").value)
            + "&EditsendCheckDatas=" + checkedMenus(), function (r) { document.getElementById("message").innerHTML = r; load(1); });
        return false;
    }
    load(1);
</script>
</asp:Content>

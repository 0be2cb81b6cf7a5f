<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>添加角色</h2>
<form onsubmit="return save();">
    <p>角色名称 <input id="RoleName" /></p>
    <% Html.RenderPartial("MenuTree"); %>
    <p><button type="submit">保存</button> <span id="message"></span></p>
</form>
<script type="text/javascript">
    function save() {
        send("POST", "/Role/AddRole", "RoleName=" + encodeURIComponent(document.getElementById("RoleName").value)
            + "&sendCheckDatas=" + checkedMenus(), function (r) { document.getElementById("message").innerHTML = r; });
        return false;
    }
    loadTrees(0);
</script>
</asp:Content>

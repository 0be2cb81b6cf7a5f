<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% var user = (MIDENIA.MetaData.Security.Model.User)ViewData["user"]; string appCode = Request["appCode"] ?? "PLATFORM"; %>
<h2>导航（<%: appCode %>）</h2>
<div id="topMenus"></div>
<ul id="leftMenus"></ul>
<script type="text/javascript">
    var roleID = <%= user.RoleID %>, appCode = "<%: appCode %>";
    function post(url, data, done) {
        var x = new XMLHttpRequest();
        x.open("POST", url);
        x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
        x.onload = function () { done(JSON.parse(x.responseText)); };
        x.send("roleID=" + roleID + "&appCode=" + appCode + data);
    }
    function left(parentID) {
        post("/Navigate/GetLeftMenu", "&parentID=" + parentID, function (answer) {
            var html = "";
            JSON.parse(answer.Content).forEach(function (m) { html += "<li><a href='" + m.MenuUrl + "&appCode=" + appCode + "'>" + m.MenuName + "</a></li>"; });
            document.getElementById("leftMenus").innerHTML = html;
        });
        return false;
    }
    post("/Navigate/GetParentMenuByRoleIDAndAppCode", "", function (menus) {
        var html = "";
        menus.forEach(function (m) { html += "<a href='#' onclick='return left(" + m.ID + ");'>" + m.MenuName + "</a> "; });
        document.getElementById("topMenus").innerHTML = html;
        if (menus.length) left(menus[0].ID);
    });
</script>
</asp:Content>

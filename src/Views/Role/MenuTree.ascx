<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl" %>
<h4>平台菜单</h4>
<table id="platformMenus"></table>
<h4>渠道菜单</h4>
<ul id="appMenus"></ul>
<script type="text/javascript">
    function send(method, url, data, done) {
        var x = new XMLHttpRequest();
        x.open(method, url);
        x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
        x.setRequestHeader("X-Requested-With", "XMLHttpRequest");
        x.onload = function () { done(x.responseText); };
        x.send(data);
    }
    function loadTrees(roleId) {
        var suffix = roleId ? "ForEdit?role_ID=" + roleId : "ForAdd";
        send("GET", "/Role/ReturnPlatFormMenus" + suffix, null, function (html) { document.getElementById("platformMenus").innerHTML = html; });
        send("GET", "/Role/ReturnAppMenus" + suffix, null, function (html) { document.getElementById("appMenus").innerHTML = html; });
    }
    function AllCheckBoxClick(e) {
        var box = e.target || e.srcElement;
        if (box.getAttribute("dir") == "son") return;
        var scope = box.parentNode;
        while (scope.tagName != "TR" && scope.tagName != "LI") scope = scope.parentNode;
        var boxes = scope.getElementsByTagName("input");
        for (var i = 0; i < boxes.length; i++) boxes[i].checked = box.checked;
    }
    function checkedMenus() {
        var boxes = document.getElementsByTagName("input"), ids = [];
        for (var i = 0; i < boxes.length; i++) {
            if (boxes[i].getAttribute("dir") == "son" && boxes[i].checked) ids.push(boxes[i].id.split("|")[1]);
        }
        return ids.join(",");
    }
</script>

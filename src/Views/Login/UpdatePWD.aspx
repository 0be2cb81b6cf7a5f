<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>修改密码：<%: ((MIDENIA.MetaData.Security.Model.User)ViewData["User"]).UserCode %></h2>
<form id="pwdForm" onsubmit="return save();">
    <input type="hidden" name="userID" value="<%: ((MIDENIA.MetaData.Security.Model.User)ViewData["User"]).ID %>" />
    <p>原密码 <input type="password" name="sincePWD" /></p>
    <p>新密码 <input type="password" name="pwdFirst" /></p>
    <p>确认新密码 <input type="password" name="PwdNext" /></p>
    <p><button type="submit">保存</button> <span id="message"></span></p>
</form>
<script type="text/javascript">
    function save() {
        var form = document.getElementById("pwdForm"), data = [];
        for (var i = 0; i < form.elements.length; i++) {
            if (form.elements[i].name) data.push(form.elements[i].name + "=" + encodeURIComponent(form.elements[i].value));
        }
        var x = new XMLHttpRequest();
        x.open("POST", "/Login/UpdatePWD");
        x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
        x.onload = function () { document.getElementById("message").innerHTML = x.responseText; };
        x.send(data.join("&"));
        return false;
    }
</script>
</asp:Content>

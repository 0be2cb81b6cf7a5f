<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>登录</h2>
<form id="loginForm" onsubmit="return login();">
    <p>用户名 <input name="UserName" id="UserName" onblur="checkCode()" /></p>
    <p>密码 <input type="password" name="UserPwd" id="UserPwd" /></p>
    <p id="codeRow" style="display:none">验证码 <input name="ValidateCode" id="ValidateCode" /> <img id="codeImg" alt="验证码" onclick="showCode()" /></p>
    <input type="hidden" name="isChargeValicode" id="isChargeValicode" value="false" />
    <p><button type="submit">登录</button> <span id="message"></span></p>
</form>
<script type="text/javascript">
    function post(url, data, done) {
        var x = new XMLHttpRequest();
        x.open("POST", url);
        x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
        x.onload = function () { done(x.responseText); };
        x.send(data);
    }
    function field(id) { return id + "=" + encodeURIComponent(document.getElementById(id).value); }
    function showCode() {
        document.getElementById("codeRow").style.display = "";
        document.getElementById("isChargeValicode").value = "true";
        document.getElementById("codeImg").src = "/Login/GetValidateCode?" + new Date().getTime();
    }
    function checkCode() {
        post("/Login/CheckUserForShowValidateCode", "userName=" + encodeURIComponent(document.getElementById("UserName").value),
            function (r) { if (r == "show validateCode") showCode(); });
    }
    function login() {
        var data = [field("UserName"), field("UserPwd"), field("ValidateCode"), field("isChargeValicode")].join("&");
        post("/Login/ProcessUserLogin", data, function (r) {
            if (r == "ok") {
                post("/Login/JumpFirstMenu", "", function (url) {
                    if (url != "error") location.href = url; else document.getElementById("message").innerHTML = url;
                });
                return;
            }
            document.getElementById("message").innerHTML = r;
            if (r == "loginError and 3" || r == "Validate error") showCode();
        });
        return false;
    }
</script>
</asp:Content>

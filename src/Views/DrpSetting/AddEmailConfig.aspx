<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>添加邮件服务器（添加后即为在用的服务器）</h2>
<form method="post" action="/DrpSetting/AddEmailConfig">
    <p>名称 <input name="Name" /></p>
    <p>SMTP服务器 <input name="Smtp" /></p>
    <p>端口 <input name="Port" value="25" /></p>
    <p>登录账号 <input name="LoginID" /></p>
    <p>密码 <input type="password" name="LoginPass" /></p>
    <p><button type="submit">保存</button></p>
</form>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.DRP.Model" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% var configs = (List<EmailConfig>)ViewData["EmailConfigList"]; %>
<h2>邮件服务器</h2>
<p><a href="/DrpSetting/AddEmailConfig">添加邮件服务器</a></p>
<form method="post" action="/DrpSetting/DeleteEmailConfig">
<table border="1"><tr><th></th><th>ID</th><th>名称</th><th>SMTP服务器</th><th>端口</th><th>登录账号</th><th>回复地址</th><th>在用</th><th></th></tr>
<% foreach (EmailConfig c in configs) { %>
<tr><td><input type="checkbox" name="ids" value="<%: c.ID %>" /></td><td><%: c.ID %></td><td><%: c.Name %></td><td><%: c.Smtp %></td><td><%: c.Port %></td>
    <td><%: c.LoginID %></td><td><%: c.RevertEmail %></td><td><%: c.IsUsed == 1 ? "是" : "否" %></td>
    <td><a href="/DrpSetting/EditEmailConfig?emailConfigId=<%: c.ID %>">查看</a></td></tr>
<% } %>
</table>
<p><button type="submit">删除所选</button></p>
</form>
<% foreach (EmailConfig c in configs) { %>
<h3>修改 <%: c.Name %></h3>
<form method="post" action="/DrpSetting/EditEmailConfig">
    <input type="hidden" name="ID" value="<%: c.ID %>" />
    <p>名称 <input name="EditName" value="<%: c.Name %>" /> SMTP服务器 <input name="EditSmtp" value="<%: c.Smtp %>" /> 端口 <input name="EditPort" value="<%: c.Port %>" /></p>
    <p>登录账号 <input name="EditLoginID" value="<%: c.LoginID %>" /> 密码 <input type="password" name="EditLoginPass" value="<%: c.LoginPass %>" />
       回复地址 <input name="RevertEmail" value="<%: c.RevertEmail %>" />
       在用 <select name="IsUsed"><option value="1"<%= c.IsUsed == 1 ? " selected=\"selected\"" : "" %>>是</option><option value="0"<%= c.IsUsed == 1 ? "" : " selected=\"selected\"" %>>否</option></select>
       <button type="submit">保存</button></p>
</form>
<% } %>
<h3>发送测试邮件</h3>
<form method="get" action="/DrpSetting/TestMessage">
    <p>SMTP服务器 <input name="Smtp" /> 端口 <input name="Port" value="25" /> 登录账号（发件地址） <input name="LoginID" /> 密码 <input type="password" name="LoginPass" /></p>
    <p>收件地址 <input name="txtEmail" /> <button type="submit">发送</button></p>
</form>
</asp:Content>

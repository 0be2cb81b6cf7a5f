<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.DRP.Model" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% var payments = (List<Payment>)ViewData["PaymentList"]; %>
<h2>支付方式</h2>
<p><a href="/DrpSetting/AddPayment">添加支付方式</a></p>
<form method="post" action="/DrpSetting/DeletePayment">
<table border="1"><tr><th></th><th>ID</th><th>名称</th><th>接口</th><th>说明</th><th>启用</th><th></th></tr>
<% foreach (Payment p in payments) { %>
<tr><td><input type="checkbox" name="ids" value="<%: p.ID %>" /></td><td><%: p.ID %></td><td><%: p.Name %></td><td><%: p.DllName %></td>
    <td><%: p.Description %></td><td><%: p.IsAct == 1 ? "是" : "否" %></td><td><a href="/DrpSetting/EditPayment?paymentId=<%: p.ID %>">查看</a></td></tr>
<% } %>
</table>
<p><button type="submit">删除所选</button></p>
</form>
<% foreach (Payment p in payments) { var keys = (p.QueryArray ?? "").Split(','); %>
<h3>修改 <%: p.Name %></h3>
<form method="post" action="/DrpSetting/EditPayment">
    <input type="hidden" name="id" value="<%: p.ID %>" /><input type="hidden" name="DllName" value="<%: p.DllName %>" />
    <p>支付宝账号 <input name="Account" value="<%: keys[0] %>" /> PID <input name="PID" value="<%: keys.Length > 1 ? keys[1] : "" %>" />
       Key <input name="Key" value="<%: keys.Length > 2 ? keys[2] : "" %>" /> <button type="submit">保存</button></p>
</form>
<% } %>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>问题订单条件</h2>
<table border="1">
    <tr><th>条件</th><th>取值</th></tr>
    <% foreach (var key in new[] { "commodity1", "commodity2", "commodity3", "commodity4", "commodity5", "commodity6", "commodity7", "address", "Client" }) {
           var value = ViewData[key] as MIDENIA.MetaData.Order.Model.GroupValue; %>
    <tr><td><%: key %></td><td><%: value == null ? "" : value.Value %></td></tr>
    <% } %>
</table>
<form method="post" action="/OrderSet/GetGroupValue">保存条件取值 <textarea name="groupViews" cols="80"><%: ViewData["GroupView"] %></textarea> <button type="submit">保存</button></form>
<form method="post" action="/OrderSet/AddGroups">新增分组 <textarea name="groupView" cols="80"><%: ViewData["GroupView"] %></textarea> <button type="submit">新增</button></form>
<form method="post" action="/OrderSet/GroupDelete">删除分组（如{"Group":{"ID":1}}） <input name="group" /> <button type="submit">删除</button></form>
<p><a href="#" onclick="return send('GET', '/OrderSet/GetGroupAll', null, function (a) { document.getElementById('message').textContent = a; });">分组列表</a>
   <a href="/OrderSet/GetAreaList?ID=1">地区</a></p>
<p id="message"></p>
</asp:Content>

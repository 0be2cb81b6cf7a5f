<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>自定义菜单</h2>
<p><a href="/WeiXinManage/AddMenu">添加菜单</a> <button onclick="return call('/WeiXinManage/UpdateMenuToWeiXin');">发布到微信</button></p>
<form method="post" action="/WeiXinManage/EditMenu">菜单ID <input name="id" /> 名称 <input name="name" /> 排序 <input name="sortrder" /> <button type="submit">编辑</button></form>
<form method="post" action="/WeiXinManage/DelMenu">菜单ID（如[1,2]） <input name="delIDsStr" /> <button type="submit">删除</button></form>
<div id="grid"></div>
<p id="message"></p>
<script type="text/javascript">
    function load(page) { return grid("/WeiXinManage/WeiXinMenuListPartial"); }
    function done(answer) { document.getElementById("message").textContent = answer; load(1); }
    load(1);
</script>
</asp:Content>

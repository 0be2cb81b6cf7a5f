<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>会员列表</h2>
<p>会员 <select id="list"><option value="PageSelected,q1">全部</option><option value="GetCustomerStraight,q2">直销</option><option value="GetSubunderwriting,q3">分销</option></select>
   <select id="tab"><option value="d0">全部</option><option value="d1">有等级</option><option value="d3">只注册</option></select>
   条件 <input id="where" /> <button onclick="load(1)">查询</button></p>
<div id="grid"></div>
<p id="message"></p>
<p>会员ID写成如["1","2"]</p>
<form method="post" action="/CustomerManage/ReSetPassword">会员ID <input name="srt" /> <button type="submit">重置密码</button></form>
<form method="post" action="/CustomerManage/SetCustomerPassWord">会员ID <input name="ids" /> 新密码 <input name="inputPassword" /> <button type="submit">设置密码</button></form>
<form method="post" action="/CustomerManage/GetFreezeNumberOrSolveFreeze">会员ID <input name="srt" />
    <select name="status"><option value="1">冻结</option><option value="0">解冻</option></select> <button type="submit">提交</button></form>
<form method="post" action="/CustomerManage/isFrozenOrNormal">会员ID <input name="srt" />
    <select name="isFrozenOrNormal"><option value="1">冻结</option><option value="0">解冻</option></select> <button type="submit">提交</button></form>
<p><a href="/CustomerManage/GetAllCustomerAndShopName">全部会员和店铺名称</a></p>
<script type="text/javascript">
    function load(page) {
        var list = document.getElementById("list").value.split(",");
        var groups = list[1] + "," + document.getElementById("tab").value + ",AppCode-<%: ViewData["appCode"] %>";
        return grid("/CustomerManage/" + list[0] + "?currentPageIndex=" + page + "&Groups=" + encodeURIComponent(groups)
            + "&Where=" + encodeURIComponent(document.getElementById("where").value) + "&menuCode=<%: ViewData["menuCode"] %>");
    }
    load(1);
</script>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>分销插件</h2>
<p>各状态的店铺数：<% foreach (var state in (Dictionary<int, int>)ViewData["InitView"]) { %> 状态<%: state.Key %>：<%: state.Value %><% } %></p>
<form id="search" onsubmit="return load(1);">状态 <input name="State" value="All" /> 条件 <input name="Where" /> <button>查询</button></form>
<div id="list"></div>
<form action="/DrpPlugin/ChangeInfo">修改 店铺ID <input name="ShopId" /> QQ <input name="QQ" /> 电话 <input name="Tel" /> 邮箱 <input name="Email" />
    微博 <input name="Weibo" /> 备注 <input name="Remark" /> 状态 <input name="State" /> <button>保存</button></form>
<script type="text/javascript">
    function load(page) {
        var form = document.getElementById("search"), x = new XMLHttpRequest();
        x.open("POST", "/DrpPlugin/GetTaobaoShop");
        x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
        x.onload = function () { document.getElementById("list").innerHTML = x.responseText; };
        x.send("CurrentPageIndex=" + page + "&State=" + encodeURIComponent(form.State.value) + "&Where=" + encodeURIComponent(form.Where.value));
        return false;
    }
    load(1);
</script>
</asp:Content>

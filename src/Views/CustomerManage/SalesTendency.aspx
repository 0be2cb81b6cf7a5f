<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>分销销售</h2>
<p>账号或店铺 <input id="search" /> 排序 <select id="sort"><option value="">不排序</option><option value="SalesAmount">销售额</option><option value="OrderCount">订单数</option></select>
   <select id="direction"><option value="desc">从高到低</option><option value="asc">从低到高</option></select> <button onclick="load(1)">查询</button></p>
<div id="grid"></div>
<script type="text/javascript">
    function load(page) {
        return grid("/CustomerManage/ShowDistriSaleList?PageCount=15&PageIndex=" + page + "&Search=" + encodeURIComponent(document.getElementById("search").value)
            + "&SortName=" + document.getElementById("sort").value + "&Direction=" + document.getElementById("direction").value);
    }
    load(1);
</script>
</asp:Content>

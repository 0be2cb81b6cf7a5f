<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>销售排行</h2>
<p>商品名称 <input id="query" /> 排序 <select id="sort"><option value="SaleCount">销量</option><option value="SaleAmount">销售额</option><option value="OrderCount">订单数</option></select>
    <select id="direction"><option value="desc">从高到低</option><option value="asc">从低到高</option></select> <button onclick="return load(1);">查询</button></p>
<div id="grid"></div>
<script type="text/javascript">
    function load(page) {
        return grid("/WeiXinManage/GetOrderReportList?PageCount=15&PageIndex=" + page + "&query=" + encodeURIComponent(document.getElementById("query").value)
            + "&SortColumn=" + document.getElementById("sort").value + "&Direction=" + document.getElementById("direction").value);
    }
    load(1);
</script>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>分销商</h2>
<p>账号或店铺 <input id="search" /> <button onclick="load(1)">查询</button></p>
<div id="grid"></div>
<pre id="detail"></pre>
<script type="text/javascript">
    function load(page) {
        return grid("/CustomerManage/GetDistributorsList?pageSize=15&pageIndex=" + page + "&searchName=" + encodeURIComponent(document.getElementById("search").value));
    }
    function detail(id) {
        return send("GET", "/CustomerManage/GetCustomerDistributionView?ID=" + id, null, function (json) { document.getElementById("detail").textContent = json; });
    }
    load(1);
</script>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>分销商审核</h2>
<p>成为分销商<%: (int)ViewData["IsOpen"] == 1 ? "需要" : "不需要" %>审核</p>
<p>账号或店铺 <input id="search" /> <button onclick="load(1)">查询</button></p>
<div id="grid"></div>
<pre id="detail"></pre>
<form method="post" action="/CustomerManage/SetExamine">会员ID（如["1","2"]） <input name="srt" /> <button type="submit">通过</button></form>
<form method="post" action="/CustomerManage/SetReject">会员ID（如["1","2"]） <input name="srt" /> <button type="submit">拒绝</button></form>
<form method="post" action="/CustomerManage/SetAuditStatus">店铺渠道代码（如["C004"]） <input name="CustomerIDsStr" /> <button type="submit">批量通过</button></form>
<script type="text/javascript">
    function load(page) {
        return grid("/CustomerManage/GetDistributorsPenList?pageSize=15&auditStat=1&pageIndex=" + page + "&searchName=" + encodeURIComponent(document.getElementById("search").value));
    }
    function detail(id) {
        return send("GET", "/CustomerManage/GetCustomerDistributionView?ID=" + id, null, function (json) { document.getElementById("detail").textContent = json; });
    }
    load(1);
</script>
</asp:Content>

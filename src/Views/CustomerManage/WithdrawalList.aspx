<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>提现管理</h2>
<p>条件（如 Status = 0） <input id="where" /> <button onclick="load(1)">查询</button> <a href="/CustomerManage/GetCustomerCashAccount">现金账户</a></p>
<div id="grid"></div>
<form method="post" action="/CustomerManage/ModifyCashFlowsStatus">申请ID（如["1","2"]） <input name="Srt" />
    <select name="isNoOrYes"><option value="yes">同意</option><option value="no">拒绝</option></select> <button type="submit">处理</button></form>
<script type="text/javascript">
    function load(page) {
        return grid("/CustomerManage/GetWithdrawalList?PageSize=15&CurrentPageIndex=" + page + "&searchName=" + encodeURIComponent(document.getElementById("where").value));
    }
    load(1);
</script>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>分销订单</h2>
<p>订单号 <input id="search" /> <button onclick="load(1)">查询</button> <a href="/CustomerManage/GetOrderNumberAndCustomerAccount">订单号和会员账号</a></p>
<div id="grid"></div>
<form method="post" action="/CustomerManage/ModifyComment">订单ID（如["1","2"]） <input name="Srt" /> 运费备注 <input name="Comment" /> <button type="submit">修改</button></form>
<script type="text/javascript">
    function load(page) {
        return grid("/CustomerManage/GetTallupList?PageSize=15&CurrentPageIndex=" + page + "&searchName=" + encodeURIComponent(document.getElementById("search").value));
    }
    load(1);
</script>
</asp:Content>

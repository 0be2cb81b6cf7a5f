<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>返点比</h2>
<p><a href="/Commodity/ShowCommissionRatioList">查看返点比</a></p>
<form method="post" action="/Commodity/ModifyCommissionRate">
    分类ID（如["1","2"]） <input name="Srt" /> 返点率 <input name="CommissionRate" /> 下级返点率 <input name="NextCommissionRate" /> <button type="submit">修改</button>
</form>

<div id="grid"></div>
<script type="text/javascript">
    function load(page) {
        return grid("/Commodity/GetCommissionRatioList?CurrentPageIndex=" + page + "&PageSize=15&Where=&Groups=Tab-q1");
    }
    load(1);
</script>
</asp:Content>

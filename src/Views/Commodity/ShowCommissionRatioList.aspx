<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>返点比</h2>

<div id="grid"></div>
<script type="text/javascript">
    function load(page) {
        return grid("/Commodity/GetCommissionRatioList?CurrentPageIndex=" + page + "&PageSize=15&Where=&Groups=Tab-q1");
    }
    load(1);
</script>
</asp:Content>

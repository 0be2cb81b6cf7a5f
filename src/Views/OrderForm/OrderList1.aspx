<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>分销订单</h2>
<div id="grid"></div>
<script type="text/javascript">
    function load(page) {
        return grid("/OrderForm/DistributorList?orderPageIndex=" + page + "&Groups=AppCode-PLATFORM,X3,Y0");
    }
    load(1);
</script>
</asp:Content>

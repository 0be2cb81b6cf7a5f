<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.Delivery.Messaging" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>添加运送方式</h2>
<form method="post" action="/Dispatching/AddTransporttion">
    <% Html.RenderPartial("Transport", null); %>
    <% Html.RenderPartial("FeeRows", new List<ToDeliveryFee> { new ToDeliveryFee(), new ToDeliveryFee() }); %>
</form>
</asp:Content>

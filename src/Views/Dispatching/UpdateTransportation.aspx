<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.Delivery.Messaging" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% var template = ((MIDENIA.MetaData.Delivery.View.DeliveryTemplateView)ViewData["deliveryTemplate"]).DeliveryTemplate;
   var fees = new List<ToDeliveryFee> { (ToDeliveryFee)ViewData["deliveryFee"] ?? new ToDeliveryFee() };
   fees.AddRange((List<ToDeliveryFee>)ViewData["deliveryFeeList"]);
   fees.Add(new ToDeliveryFee()); %>
<% Html.RenderPartial("Ajax"); %>
<h2>修改运送方式</h2>
<form method="post" action="/Dispatching/UpdataTransporttion">
    <input type="hidden" name="hidID" value="<%: template.ID %>" />
    <input type="hidden" name="ChargeType" value="<%: template.ChargeType %>" />
    <% Html.RenderPartial("Transport", template); %>
    <% Html.RenderPartial("FeeRows", fees); %>
</form>
</asp:Content>

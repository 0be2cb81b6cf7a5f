<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>订单查看</h2>
<form method="get" action="/OrderForm/GetOrdelView">订单ID <input name="id" /> <button type="submit">订单详情</button></form>
<form method="get" action="/OrderForm/GetOrderCustomer">客户ID <input name="id" /> <button type="submit">客户</button></form>
<form method="get" action="/OrderForm/GetOrderLog">订单号 <input name="orderNumber" /> <button type="submit">操作轨迹</button></form>
<p><a href="/OrderForm/OrderList">订单列表</a></p>
</asp:Content>

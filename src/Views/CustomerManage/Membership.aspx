<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% var customer = (MIDENIA.MetaData.Customer.View.CustomerReport)ViewData["ID"]; %>
<h2>会员信息</h2>
<% if (customer == null) { %><p>没有这个会员</p><% } else { %>
<p>ID <%: customer.ID %>，账号 <%: customer.Account %>，渠道 <%: customer.Source %>，等级 <%: customer.GradeName %>，注册 <%: customer.RegDate %></p>
<p>消费 <%: customer.ConsumeTimes %> 次，共 <%: customer.ConsumeAmount %> 元 <a href="/CustomerManage/GetMembership?id=<%: customer.ID %>">回购频率</a></p>
<% } %>
</asp:Content>

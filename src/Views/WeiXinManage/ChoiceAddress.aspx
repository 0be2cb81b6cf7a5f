<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Mobile.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.Customer.Model" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% string query = "customerID=" + ViewData["customerID"] + "&type=" + ViewData["type"] + "&recordID=" + ViewData["recordID"];
   string fill = "/WeiXinManage/FillInAddress?" + query + "&openID=" + ViewData["openID"] + "&activityType=" + ViewData["activityType"]; %>
<h2>选择收货地址</h2>
<table border="1">
    <% foreach (Address address in (List<Address>)ViewData["addresses"]) { %>
    <tr>
        <td><%: address.Name %> <%: address.Moblie %> <%: address.AddressInfo %> <%: address.IsDefault ? "（默认）" : "" %></td>
        <td><a href="/WeiXinManage/ModifyAddressState?addressID=<%: address.ID %>&<%: query %>">使用</a>
            <a href="<%: fill %>&addressid=<%: address.ID %>">修改</a>
            <a href="/WeiXinManage/RemoveAddress?addressID=<%: address.ID %>&<%: query %>">删除</a></td>
    </tr>
    <% } %>
</table>
<p><a href="<%: fill %>">新增地址</a>
    <a href="/WeiXinManage/GetAwardPage?openID=<%: ViewData["openID"] %>&activityType=<%: ViewData["activityType"] %>">完成领奖</a></p>
</asp:Content>

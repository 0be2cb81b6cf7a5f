<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Mobile.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2><%: ViewData["message"] %></h2>
<p><a href="/WeiXinManage/MyAwardsRecordPage?openID=<%: ViewData["openID"] %>">我的奖品</a></p>
</asp:Content>

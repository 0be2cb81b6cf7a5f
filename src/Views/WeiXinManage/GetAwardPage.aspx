<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Mobile.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>领奖成功，奖品将尽快寄出</h2>
<p><a href="<%: ViewData["Url"] %>?key=<%: ViewData["activityType"] %>&openID=<%: ViewData["openID"] %>">返回活动</a>
    <a href="/WeiXinManage/MyAwardsRecordPage?openID=<%: ViewData["openID"] %>&activityType=<%: ViewData["activityType"] %>">我的奖品</a></p>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>添加活动</h2>
<p>activityAwards为活动（ActivityTypeName为活动类型之一：<a href="/WeiXinManage/GetActivityType">活动类型</a>），awardList为奖项，activityRule为抽奖规则；图文素材有标题时保存为活动的图文。</p>
<form method="post" action="/WeiXinManage/AddActivity">
    <input type="hidden" name="MenuCode" value="<%: ViewData["MenuCode"] %>" /><input type="hidden" name="appCode" value="<%: ViewData["appCode"] %>" />
    <textarea name="awardReport" rows="10" cols="100"><%: ViewData["awardReport"] %></textarea><br />
    图文素材 <textarea name="materialManage" rows="4" cols="100"><%: ViewData["materialManage"] %></textarea><br />
    <button type="submit">保存</button></form>
</asp:Content>

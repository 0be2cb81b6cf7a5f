<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.WeiXin.Report" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% var report = (AwardReport)ViewData["awardReport"]; %>
<h2>修改活动 <%: report.activityAwards.AwardsName %></h2>
<p>activityAwards为活动（ActivityTypeName为活动类型之一：<a href="/WeiXinManage/GetActivityType">活动类型</a>），awardList为奖项，activityRule为抽奖规则；图文素材有标题时保存为活动的图文。</p>
<form method="post" action="/WeiXinManage/UpadateActivity" onsubmit="var r = JSON.parse(this.report.value); r.activityAwards.AwardContentName = this.content.value; this.awardReport.value = JSON.stringify(r);">
    <input type="hidden" name="MenuCode" value="<%: ViewData["MenuCode"] %>" /><input type="hidden" name="awardReport" />
    <textarea name="report" rows="10" cols="100"><%: ViewData["awardReportJosn"] %></textarea><br />
    活动说明 <textarea name="content" rows="4" cols="100"><%: report.activityAwards.AwardContentName %></textarea><br />
    图文素材 <textarea name="materialManageJosn" rows="4" cols="100"><%: ViewData["materialManage"] %></textarea><br />
    <button type="submit">保存</button></form>
</asp:Content>

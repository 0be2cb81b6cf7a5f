<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.Customer.Model" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% var grade = (Grade)ViewData["grade"] ?? new Grade(); %>
<h2>修改会员等级</h2>
<form method="post" action="/Customer/EditGrade">
    <input type="hidden" name="GradeID" value="<%: grade.ID %>" /><input type="hidden" name="customerGrade" value="<%: grade.IsDefault ? 1 : 0 %>" />
    <p>销售类型 <select name="shopType"><option value="1">直销</option><option value="7"<%= grade.SaleType == 7 ? " selected" : "" %>>分销</option></select>
       渠道 <input name="shopTypeCode" value="<%: grade.ChannelCode %>" /></p>
    <p>名称 <input name="GradeName" value="<%: grade.Name %>" /> 消费金额 <input name="ConsumeAmount" value="<%: grade.ConsumeAmount %>" />
       消费次数 <input name="ConsumeTimes" value="<%: grade.ConsumeTimes %>" /> 折扣 <input name="DiscountRate" value="<%: grade.DiscountRate %>" /></p>
    <p><button type="submit">保存</button></p>
</form>
</asp:Content>

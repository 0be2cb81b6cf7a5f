<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% var rule = (MIDENIA.MetaData.Customer.Model.SetCommission)ViewData["SetCommission"]; %>
<h2>提现设置</h2>
<form method="post" action="/CustomerManage/EditSetCommission">
    <p>最低提现金额 <input name="MinaAmountCash" value="<%: rule.MinaAmountCash %>" /></p>
    <p>提现次数 <input name="IntTimes" value="<%: rule.IntTimes %>" /> 间隔天数 <input name="Day" value="<%: rule.Day %>" />（空为不限）</p>
    <p><button type="submit">保存</button></p>
</form>
</asp:Content>

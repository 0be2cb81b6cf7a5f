<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.Market.Model" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>添加会员等级</h2>
<form method="post" action="/Customer/AddGrade">
    <p>销售类型 <select name="shopType" onchange="send('GET', '/Customer/ShopTypeChangeing?saleType=' + this.value, null, function (html) { document.getElementById('shops').innerHTML = html; })">
        <option value="1">直销</option><option value="7">分销</option></select>
       渠道 <select name="shopTypeCode" id="shops"><% foreach (Opened shop in (List<Opened>)ViewData["shops"] ?? new List<Opened>()) { %><option value="<%: shop.Code %>"><%: shop.Title %></option><% } %></select></p>
    <p>等级 <select name="customerGrade"><option value="0">普通等级</option><option value="1">默认等级</option></select> 名称 <input name="GradeName" /></p>
    <p>消费金额 <input name="ConsumeAmount" /> 消费次数 <input name="ConsumeTimes" /> 折扣 <input name="DiscountRate" /></p>
    <p><button type="submit">保存</button></p>
</form>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.Customer.Model" %>
<%@ Import Namespace="MIDENIA.MetaData.Market.Model" %>
<%@ Import Namespace="MIDENIA.MetaData.Security.Model" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>发放优惠券</h2>
<p>角色：<% foreach (Role role in (List<Role>)ViewData["RoleType"]) { %><%: role.RoleName %> <% } %></p>
<form method="post" action="/Promotion/AddCoupon">
    <p>面额 <input name="Amount" /> 开始 <input name="DateStart" /> 到期 <input name="DateFinish" /></p>
    <p><label><input type="radio" name="user" value="member" />指定会员</label> 会员ID（如1,2） <input name="CustomerID" /></p>
    <p><label><input type="radio" name="user" value="grade" />按会员等级</label>
       销售类型 <select name="shopType"><option value="0">全部</option><option value="1">直销</option><option value="7">分销</option></select>
       店铺 <select name="shopTypeCode"><option>全网店铺</option><% foreach (Opened shop in (List<Opened>)ViewData["ShopType"]) { %><option value="<%: shop.Code %>"><%: shop.Title %></option><% } %></select>
       会员等级 <select name="gradeTypeID"><option value="0">所有会员等级</option><% foreach (Grade grade in (List<Grade>)ViewData["GradeTypes"]) { %><option value="<%: grade.ID %>"><%: grade.Name %></option><% } %></select></p>
    <p><label><input type="radio" name="user" value="" checked="checked" />未选择</label> <button type="submit">发放</button></p>
</form>
<form method="get" action="/Promotion/GetAssociator">会员：销售类型 <select name="shopType"><option value="0">全部</option><option value="1">直销</option><option value="7">分销</option></select> <button type="submit">查看</button></form>
<form method="get" action="/Promotion/GetMember">会员账号 <input name="Name" /> <button type="submit">查找</button></form>
</asp:Content>

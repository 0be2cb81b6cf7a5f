<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.MetaData.Delivery.Model.DeliveryTemplate>" %>
<%-- 运送方式的表单项，添加和修改共用；运费行在页面中 --%>
<% var t = Model ?? new MIDENIA.MetaData.Delivery.Model.DeliveryTemplate(); %>
<p>名称 <input name="TextName" value="<%: t.Name %>" /></p>
<p>快递公司 <select name="AddressType"><option value="0"></option></select>
   发货地址 <select name="LogisticsAddress"><option value="0"></option></select></p>
<p>计价方式 <select name="Valuation"><option value="0">按件数</option><option value="1"<%= t.Valuation == 1 ? " selected" : "" %>>按重量</option><option value="3"<%= t.Valuation == 3 ? " selected" : "" %>>按体积</option></select>
   支持 <input name="Supports" value="<%: t.Supports %>" /></p>
<p><label><input type="checkbox" name="EnableInsurance" value="EnableInsurance"<%= t.EnableInsurance ? " checked" : "" %> />保价</label>
   费率 <input name="InsuranceRate" value="<%: t.InsuranceRate %>" /> 保价费 <input name="InsuranceFee" value="<%: t.InsuranceFee %>" /></p>
<script type="text/javascript">
    fill(document.getElementsByName("AddressType")[0], "/Dispatching/GetDespatchingLogistics", function (c) { return c.Name; }, <%: t.ExpressID %>);
    fill(document.getElementsByName("LogisticsAddress")[0], "/Dispatching/GetLogisticsAddress", function (a) { return a.Contacts + " " + a.Address; }, <%: t.ConsignAreaID %>);
</script>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.Customer.Model" %>
<%@ Import Namespace="MIDENIA.MetaData.Market.Model" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>添加促销活动</h2>
<p id="message"></p>
<form method="post" action="/Promotion/AddPromotion" onsubmit="var form = this; return send('POST', '/Promotion/checkPromotionNameRepeat', 'promotionName=' + encodeURIComponent(form.PromotionName.value), function (a) { document.getElementById('message').textContent = a; if (a != 'repeat') form.submit(); });">
    <p>名称 <input name="PromotionName" onchange="send('POST', '/Promotion/checkPromotionNameRepeat', 'promotionName=' + encodeURIComponent(this.value), function (a) { document.getElementById('message').textContent = a; })" />
       开始 <input name="DateStart" /> 结束 <input name="DateEnd" /></p>
    <p>销售类型 <select name="shopType" onchange="send('GET', '/Promotion/ShopTypeChangeing?shopType=' + this.value, null, function (html) { document.getElementById('shops').innerHTML = '<option>全网店铺</option>' + (html == 'error' ? '' : html); })">
        <% foreach (var type in (Dictionary<int, string>)ViewData["RoleType"]) { %><option value="<%: type.Key %>"><%: type.Value %></option><% } %></select>
       店铺 <select name="shopTypeCode" id="shops" onchange="send('POST', '/Promotion/TypeCodeChangeing', 'typeCode=' + this.value, function (html) { document.getElementById('grades').innerHTML = '<option>所有会员等级</option>' + (html == 'error' ? '' : html); })">
        <option>全网店铺</option><% foreach (Opened shop in (List<Opened>)ViewData["ShopType"]) { %><option value="<%: shop.Code %>"><%: shop.Title %></option><% } %></select>
       会员等级 <select name="gradeTypeID" id="grades"><option>所有会员等级</option>
        <% foreach (Grade grade in (List<Grade>)ViewData["GradeTypes"]) { %><option value="<%: grade.ID %>"><%: grade.Name %></option><% } %></select></p>
    <p>范围 <select name="ItemScope"><option value="P">单品</option><option value="A">整单</option></select>
       优惠 <select name="cuxiaoCheck"><option value="Discount"<%= (string)ViewData["type"] == "D" ? "" : " selected" %>>折扣</option><option value="Reduction"<%= (string)ViewData["type"] == "D" ? " selected" : "" %>>减价</option></select>
       整单折扣(几折) <input name="Discount" /> 整单减价 <input name="Reduction" /></p>
    <p>单品折扣（商品ID_几折,…） <input name="sendDiscountDatas" /> 单品减价（商品ID_减价,…） <input name="sendReductDatas" /></p>
    <p><label><input type="checkbox" name="messCheckbox" value="messCheckbox" />短信</label> 标题 <input name="Tag" /> 内容 <input name="messContent" /></p>
    <p><button type="submit">保存</button></p>
</form>
<h3>搜索商品</h3>
<p>名称或商家编码 <input id="txtSearch" /> <select id="channelCode"><option value="0">全部渠道</option><option value="1">指定店铺</option><option value="2">全网分销</option></select>
   店铺 <input id="shop" value="全网店铺" /> 排除商品ID <input id="checkRepeatProductIDs" />
   <select id="discountOrReduction"><option value="discount">折扣</option><option value="reduction">减价</option></select>
   <button onclick="return search();">搜索</button></p>
<table border="1"><tbody id="products"></tbody></table>
<script type="text/javascript">
    function search() {
        var data = ["txtSearch", "channelCode", "shop", "checkRepeatProductIDs", "discountOrReduction"].map(function (n) { return n + "=" + encodeURIComponent(document.getElementById(n).value); }).join("&");
        return send("POST", "/Promotion/GetTableList", data, function (html) {
            if (html.indexOf("<tr") == 0) document.getElementById("products").innerHTML = html; else document.getElementById("message").textContent = html;
        });
    }
</script>
</asp:Content>

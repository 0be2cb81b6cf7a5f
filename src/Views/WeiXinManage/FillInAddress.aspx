<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Mobile.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.Customer.Model" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% var address = (Address)ViewData["modifyAddress"] ?? new Address(); %>
<h2>收货地址</h2>
<form method="post" action="/WeiXinManage/SaveCustomerAddress">
    <input type="hidden" name="addressID" value="<%: ViewData["addressid"] %>" />
    <input type="hidden" name="customerID" value="<%: ViewData["customerID"] %>" />
    <input type="hidden" name="type" value="<%: ViewData["type"] %>" />
    <input type="hidden" name="recordID" value="<%: ViewData["recordID"] %>" />
    <p>收货人 <input name="name" value="<%: address.Name %>" /></p>
    <p>手机 <input name="moblie" value="<%: address.Moblie %>" /></p>
    <p>地区 <select onchange="areas(this)"></select> <select onchange="areas(this)"></select> <select name="areacode"></select></p>
    <p>详细地址 <input name="addressinfo" value="<%: address.AddressInfo %>" /></p>
    <p>备注 <input name="Remark" value="<%: address.Remark %>" /></p>
    <p><button type="submit">保存</button></p>
</form>
<p><a href="/WeiXinManage/GetAwardPage?openID=<%: ViewData["openID"] %>&activityType=<%: ViewData["activityType"] %>">完成领奖</a></p>
<script type="text/javascript">
    var selects = document.getElementsByTagName("select");
    function fill(select, fatherid) {
        var x = new XMLHttpRequest();
        x.open("GET", "/WeiXinManage/GetAreaList?fatherid=" + fatherid);
        x.onload = function () {
            select.length = 0;
            var xml = new DOMParser().parseFromString(x.responseText, "text/xml");
            [].forEach.call(xml.getElementsByTagName("node"), function (n) { select.add(new Option(n.getAttribute("name"), n.getAttribute("id"))); });
            if (select.onchange) select.onchange();
        };
        x.send();
    }
    function areas(select) { var next = selects[[].indexOf.call(selects, select) + 1]; fill(next, select.value); }
    fill(selects[0], 1);
</script>
</asp:Content>

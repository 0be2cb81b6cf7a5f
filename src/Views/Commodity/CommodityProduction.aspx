<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>品牌管理</h2>
<p><a href="/Commodity/ProductionAdd">添加品牌</a></p>
<div id="grid"></div>
<p id="message"></p>
<form method="post" action="/Commodity/DeleteProduction">品牌ID（如["1","2"]） <input name="srt" /> <button type="submit">批量删除</button></form>
<h3>修改品牌</h3>
<form name="edit" method="post" action="/Commodity/UpdateProductLine">
    <input type="hidden" name="edithidUpdateId" />
    <p>名称 <input name="edittxtProduct" /> 售价比例 <input name="edittxtSalesPriceRate" /> ~ <input name="edittxtSalesPriceRate1" />
       批发价比例 <input name="edittxtWholeSalePriceRate" /> 分销价比例 <input name="edittxtDistributionPriceRate" /> <button type="submit">保存</button></p>
</form>
<script type="text/javascript">
    function load(page) {
        return grid("/Commodity/GetBrand?CurrentPageIndex=" + page);
    }
    function drop(id) {
        return call("/Commodity/DeleteProduction?srt=" + encodeURIComponent(JSON.stringify([String(id)])));
    }
    function edit(id) {
        return send("GET", "/Commodity/UpdateCommodityProduction/" + id, null, function (json) {
            var l = JSON.parse(json), f = document.forms.edit;
            f.edithidUpdateId.value = l.ID;
            f.edittxtProduct.value = l.Name;
            f.edittxtSalesPriceRate.value = l.SalesPriceRateMin;
            f.edittxtSalesPriceRate1.value = l.SalesPriceRateMax;
            f.edittxtWholeSalePriceRate.value = l.WholeSalePriceRate;
            f.edittxtDistributionPriceRate.value = l.DistributionPriceRate;
        });
    }
    load(1);
</script>
</asp:Content>

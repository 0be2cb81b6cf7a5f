<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% string product = (string)ViewData["productViewObj"] ?? "{\"Product\":{\"Name\":\"\",\"OuterCode\":\"\",\"SalesPrice\":0,\"Stock\":0,\"ProductLineID\":0,\"TBCID\":0,\"IsSpecificationEnabled\":false},\"ProductDetails\":[]}";
   string food = string.IsNullOrEmpty((string)ViewData["foodSecurityInfo"]) ? "{}" : (string)ViewData["foodSecurityInfo"]; %>
<h2><%: ViewData["productViewObj"] == null ? "发布商品" : "编辑商品" %></h2>
<form method="post" action="/Product/SaveProduct">
    <p>商品<br /><textarea name="productViewStr" rows="10" cols="100"><%: product %></textarea></p>
    <p>食品安全信息<br /><textarea name="foodSecurityInfoStr" rows="2" cols="100"><%: food %></textarea></p>
    <p>发布到（保存并发布时）<br /><textarea name="setOnSaleRequestStr" rows="2" cols="100">{"MultiProductID":[],"ChannelPriceRates":[{"ChannelCode":"C001","Rate":1}]}</textarea></p>
    <p><button>保存</button> <button formaction="/Product/SaveProductAndPublish">保存并发布</button> <a href="/Product/SaveOK">完成</a></p>
</form>
<form method="post" action="/Product/PublishProductForAdd">发布新商品 <input name="setOnSaleRequestStr" size="80" value='{"MultiProductID":[],"ChannelPriceRates":[{"ChannelCode":"C001","Rate":1}]}' /> <button>发布</button> <a href="/Product/PublishOK">完成</a></form>
<form method="post" action="/Product/UploadImage" enctype="multipart/form-data">图片 <input type="file" name="file" /> <button>上传</button></form>
<form method="post" action="/Product/DeleteProductImg">删除图片 <input name="imgName" /> <button>删除</button></form>

<h3>查询</h3>
<p><a href="/Product/GetImpowerChannel">渠道</a> | <a href="/Product/GetProductLineInfo">产品线</a> | <a href="/Product/GetTaobaoAllDeliveryTemplate">运费模版</a></p>
<form action="/Product/GetDeliveryTemplate">运费模版的运费 <input name="id" /> <button>查询</button></form>
<form action="/Product/GetDeliveryCalculate">运费模版的起步运费 <input name="deliveryID" /> <button>查询</button></form>
<form action="/Product/GetProductByID">商品 <input name="productID" /> 渠道 <input name="channelCode" value="C001" /> <button>商品</button>
    <button formaction="/Product/GetDestributionSpec">分销规格</button> <button formaction="/Product/GetItemInChannelProductName">渠道中的名称</button>
    <button formaction="/Product/GetProductInCategoryIDsByProductIDAndChannelCode">所在店铺分类</button> <button formaction="/Product/GetProductInCategoryInfo">渠道的店铺分类</button></form>
<form action="/Category/Categories">淘宝类目 <input name="categoryID" value="0" /> 属性 <input name="propertyID" /> 属性值 <input name="parentVID" /> 规格 <input name="specID" /> <button>下级类目</button>
    <button formaction="/Category/Properties">属性</button> <button formaction="/Category/PropertyValues">属性值</button> <button formaction="/Category/SubPropertyValues">子属性值</button>
    <button formaction="/Category/Specs">销售规格</button> <button formaction="/Category/SpecValues">规格值</button></form>
<form action="/Category/GetCategoryByTBCID">淘宝类目ID <input name="categoryID" /> <button>类目路径</button> <button formaction="/Category/GetAllPropertiesByCategory">全部属性</button></form>
<form action="/Category/GetPropertyByCatoryID">淘宝类目ID <input name="catoryID" /> <button>全部属性值</button></form>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.Market.Model" %>
<%@ Import Namespace="MIDENIA.MetaData.Product.Model" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% string appCode = (string)ViewData["appCode"] == "" ? "PLATFORM" : (string)ViewData["appCode"]; %>
<h2>商品列表</h2>
<p><a href="/Product/AddProduct">发布商品</a> | <a href="/Product/Undercarriage">下架</a> |
<% foreach (string tab in new[] { "q1 全部", "d1 出售中", "d2 仓库中", "d3 已售罄", "d4 未查看" }) { %>
    <a href="/Product/Index?appCode=<%: appCode %>&amp;Groups=Tab-<%: tab.Split(' ')[0] %>"><%: tab.Split(' ')[1] %></a>
<% } %></p>
<form action="/Product/SearchProducts"><input type="hidden" name="appCode" value="<%: appCode %>" />搜索 <input name="condition" /> <button>搜索</button></form>
<% Html.RenderAction("ProductList", new { ProductPageIndex = Request["ProductPageIndex"] ?? "1" }); %>

<h3>渠道</h3>
<table><tr><th>代码</th><th>名称</th></tr>
<% foreach (Opened shop in (List<Opened>)ViewData["shop"]) { %><tr><td><%: shop.Code %></td><td><%: shop.Title %></td></tr><% } %>
</table>

<h3>批量操作</h3>
<form method="post" action="/Product/SetProductOnSale">上架 <input name="setOnSaleRequestStr" size="80" value="<%: ViewData["priceTemplate"] %>" />
    产品线 <select name="productLineID"><option value="-1">不改变</option>
    <% foreach (ProductLine line in (List<ProductLine>)ViewData["productLineInfo"]) { %><option value="<%: line.ID %>"><%: line.Name %></option><% } %></select>
    <button>上架</button></form>
<form method="post" action="/Product/IsOutOfDate">授权检查 渠道 <input name="channelCode" value="PLATFORM" /> 商品 <input name="multiIDStr" value="[]" /> <button>检查</button></form>
<form method="post" action="/Product/SetProductInStock">下架 商品 <input name="multiIDStr" value="[]" /> 渠道 <input name="multiCodeStr" value='["C001"]' /> <button>下架</button></form>
<form method="post" action="/Product/DeleteAllSelectedProduct"><input type="hidden" name="appCode" value="<%: appCode %>" />删除 商品 <input name="deleteProductIDArray" value='[]' /> <button>删除</button></form>
<form method="post" action="/Product/UpdatePrice">调价 <input name="updatePriceStr" size="80" value='{"MultiProductID":[],"ChannelCode":"PLATFORM","Rate":1,"Amount":0}' /> <button>调价</button></form>
<form method="post" action="/Product/UpdateTitle">改标题 商品 <input name="multiIDStr" value="[]" /> 标题 <input name="titleItem" /> 前缀 <input name="prefix" /> 后缀 <input name="suffix" /> 渠道 <input name="channelCode" value="PLATFORM" /> <button>修改</button></form>
<form method="post" action="/Product/RecommendToChannel">推荐 <input name="recommendInfoStr" size="60" value='{"ChannelCode":"C001","MultiProductID":[]}' /> <button>推荐</button> <button formaction="/Product/UnRecommendToChannel">取消推荐</button></form>
<form method="post" action="/Product/ChanngeProductInCategory">店铺分类 商品 <input name="multiIDStr" value="[]" /> 分类 <input name="productInCategoryCategoryIDsStr" value="[]" /> 渠道 <input name="channelCode" value="C001" /> <button>设置</button></form>
<p><a href="/Product/GetProductCountByGroups?Groups=Tab-q1">商品数</a> | <a href="/Product/IsTimerEnabled">定时任务</a></p>
</asp:Content>

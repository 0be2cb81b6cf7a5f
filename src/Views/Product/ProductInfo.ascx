<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl" %>
<%@ Import Namespace="MIDENIA.MetaData.Product.View" %>
<%@ Import Namespace="MIDENIA.App.BMC.UI.ViewModels.Product" %>
<% var view = ViewData["productObj"] as ProductView;
   string appCode = Request["appCode"];
   if (view == null) { %>
<h2>商品不存在或已删除</h2>
<% } else {
   var product = view.Product;
   var range = (Dictionary<int, string>)ViewData["skuDic"];
   var preAndNext = (List<MIDENIA.MetaData.Product.Model.Product>)ViewData["preAndNext"]; %>
<h2><%: product.Name %></h2>
<p>外部编码 <%: product.OuterCode %> | 淘宝类目 <%: ViewData["TBCategoryName"] %> | 产品线 <%: ViewData["productLineName"] %>
 | <%: (int)ViewData["skuSaleState"] == 1 ? "出售中" : "未出售" %> | 价格 <%: range[0] %> ~ <%: range[1] %> | 库存 <%: product.Stock %></p>
<table><tr><th>明细</th><th>商品编码</th><th>规格</th><th>售价</th><th>市场价</th><th>库存</th></tr>
<% foreach (var d in view.ProductDetails) { %>
<tr><td><%: d.ID %></td><td><%: d.GoodsNo %></td><td><%: d.Specification %></td><td><%: d.SalesPrice %></td><td><%: d.MarketPrice %></td><td><%: d.Stock %></td></tr>
<% } %></table>
<h3>销售渠道</h3>
<table><tr><th>渠道</th><th>SKU数</th><th>状态</th><th>价格</th><th>库存</th><th>淘宝商品ID</th></tr>
<% foreach (var c in (List<ProductChennelInfoModel>)ViewData["productChannelList"]) { %>
<tr><td><%: c.ChannelName %> (<%: c.ChannelCode %>)</td><td><%: c.SKUCount %></td><td><%: c.State == 1 ? "出售中" : "仓库中" %></td><td><%: c.PriceRange %></td><td><%: c.TotalStock %></td><td><%: c.Numiid %></td></tr>
<% } %></table>
<p><% if (preAndNext[0] != null) { %><a href="?productID=<%: preAndNext[0].ID %>&amp;appCode=<%: appCode %>">上一个：<%: preAndNext[0].Name %></a><% } %>
   <% if (preAndNext[1] != null) { %><a href="?productID=<%: preAndNext[1].ID %>&amp;appCode=<%: appCode %>">下一个：<%: preAndNext[1].Name %></a><% } %></p>
<p><a href="/Product/AddProduct?productID=<%: product.ID %>">编辑</a> | <a href="/Product/ProductGrounding?productId=<%: product.ID %>">上架</a></p>
<form method="post" action="/Product/PublishToSingleChannel">发布到单个渠道
    <input name="channelItemViewObjStr" size="90" value='{"ChannelItem":{"ProductID":<%: product.ID %>,"ChannelCode":"C001","ProductName":"<%: product.Name %>","SalesPrice":<%: product.SalesPrice %>}}' />
    分销价格 <input name="destributionPriceStr" value='{"Prices":{}}' /> 店铺分类 <input name="productInCategoryCategoryIDsStr" value="[]" /> <button>发布</button></form>
<% } %>

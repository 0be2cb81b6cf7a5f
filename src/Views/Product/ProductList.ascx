<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl" %>
<%@ Import Namespace="MIDENIA.Framework.Web.Mvc" %>
<%@ Import Namespace="MIDENIA.MetaData.Product.View" %>
<% var report = Model as PagedList<ProductViewReport>;
   var search = Model as PagedList<MIDENIA.App.BMC.UI.ViewModels.Product.ProductList>;
   string appCode = string.IsNullOrEmpty(Request["appCode"]) ? "PLATFORM" : Request["appCode"]; %>
<% if (ViewData["tempQuanBu"] != null) { %>
<p>全部 <%: ViewData["tempQuanBu"] %> | 出售中 <%: ViewData["d1"] %> | 仓库中 <%: ViewData["d2"] %> | 已售罄 <%: ViewData["d3"] %> | 未查看 <%: ViewData["d4"] %></p>
<% } %>
<table>
<tr><th>ID</th><th>名称</th><th>外部编码</th><th>售价</th><th>库存</th><th>出售中的渠道</th><th></th></tr>
<% foreach (var p in report == null ? new List<ProductViewReport>() : report.DataSource) { %>
<tr><td><%: p.ID %></td><td><a href="/Product/ProductDetail?productID=<%: p.ID %>&amp;appCode=<%: appCode %>"><%: p.IsBold ? "* " : "" %><%: p.Name %></a></td>
    <td><%: p.OuterCode %></td><td><%: p.SalesPrice %></td><td><%: p.Stock %></td><td><%: p.Channels %></td>
    <td><a href="/Product/AddProduct?productID=<%: p.ID %>">编辑</a> <a href="/Product/ProductGrounding?productId=<%: p.ID %>">上架</a>
        <a href="/Product/DeleteProduct?id=<%: p.ID %>&amp;appCode=<%: appCode %>">删除</a>
        <form method="post" action="/Product/ChangeSort" style="display:inline"><input type="hidden" name="productID" value="<%: p.ID %>" />
        <button name="type" value="TOP">置顶</button><button name="type" value="UP">上移</button><button name="type" value="DOWN">下移</button><button name="type" value="BOTTOM">置底</button></form></td></tr>
<% } %>
<% foreach (var p in search == null ? new List<MIDENIA.App.BMC.UI.ViewModels.Product.ProductList>() : search.DataSource) { %>
<tr><td><%: p.ID %></td><td><a href="/Product/ProductDetail?productID=<%: p.ID %>&amp;appCode=<%: appCode %>"><%: p.Name %></a></td>
    <td><%: p.OuterCode %></td><td><%: p.SalesPrice %></td><td><%: p.TotalStock %></td><td><%: string.Join(", ", p.SellingProductInShop.Keys) %></td>
    <td>分享 <%: p.ProductShareCount %></td></tr>
<% } %>
</table>
<% if (report != null) { int pages = (report.TotalRecords + 14) / 15; %>
<p>第 <%: report.CurrentPageIndex %> / <%: pages %> 页，共 <%: report.TotalRecords %> 个商品：
<% for (int i = 1; i <= pages; i++) { %>
    <a href="/Product/Index?ProductPageIndex=<%: i %>&amp;appCode=<%: appCode %>&amp;Groups=<%: Request["Groups"] %>&amp;Where=<%: Request["Where"] %>"><%: i %></a>
<% } %></p>
<% } %>

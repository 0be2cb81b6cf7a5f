<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.Product.Model.ProductLine>>" %>
<table border="1">
    <tr><th>ID</th><th>品牌</th><th>售价比例</th><th>批发价比例</th><th>分销价比例</th><th></th></tr>
    <% foreach (var line in Model.DataSource) { %>
    <tr>
        <td><%: line.ID %></td><td><%: line.Name %></td><td><%: line.SalesPriceRateMin %> ~ <%: line.SalesPriceRateMax %></td>
        <td><%: line.WholeSalePriceRate %></td><td><%: line.DistributionPriceRate %></td>
        <td><a href="#" onclick="return edit(<%: line.ID %>);">修改</a> <a href="#" onclick="return drop(<%: line.ID %>);">删除</a></td>
    </tr>
    <% } %>
</table>
<p>共 <%: Model.TotalRecords %> 个 <% for (int page = 1; page <= (Model.TotalRecords + 19) / 20; page++) { %><a href="#" onclick="return load(<%: page %>);"><%: page %></a> <% } %></p>

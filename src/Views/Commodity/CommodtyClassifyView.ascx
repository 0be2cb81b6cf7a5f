<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.Product.Messaging.ProductNameTemporary>>" %>
<p>本渠道 <%: ViewData["count_irrigation"] %> 个分类</p>
<table border="1">
    <tr><th>ID</th><th>分类</th><th>渠道</th><th></th></tr>
    <% foreach (var category in Model.DataSource) { %>
    <tr>
        <td><%: category.Id %></td><td><%: category.Name %></td><td><%: category.ChannelCode %></td>
        <td><a href="#" onclick="return edit(<%: category.Id %>);">修改</a> <a href="#" onclick="return call('/Commodity/DeleteClassigy?ID=<%: category.Id %>');">删除</a></td>
    </tr>
    <% } %>
</table>
<p><% for (int page = 1; page <= (Model.TotalRecords + 19) / 20; page++) { %><a href="#" onclick="return load(<%: page %>);"><%: page %></a> <% } %></p>

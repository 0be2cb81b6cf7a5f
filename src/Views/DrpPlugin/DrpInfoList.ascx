<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.DRP.Model.Shop_TaoBao>>" %>
<table border="1"><tr><th>店铺ID</th><th>渠道</th><th>店铺</th><th>昵称</th><th>QQ</th><th>电话</th><th>邮箱</th><th>微博</th><th>备注</th><th>状态</th><th>修改时间</th></tr>
<% foreach (var shop in Model.DataSource ?? new List<MIDENIA.MetaData.DRP.Model.Shop_TaoBao>()) { %>
<tr><td><%: shop.ShopId %></td><td><%: shop.ChannelCode %></td><td><%: shop.Title %></td><td><%: shop.Account %></td><td><%: shop.QQ %></td><td><%: shop.Tel %></td>
    <td><%: shop.Email %></td><td><%: shop.WeiBo %></td><td><%: shop.Remark %></td><td><%: shop.State %></td><td><%: shop.Date %></td></tr>
<% } %>
</table>
<% Html.RenderPartial("Pager", Model.TotalRecords); %>

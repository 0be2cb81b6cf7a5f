<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.Delivery.Model.LogisticsAddress>>" %>
<p>全部 <%: ViewData["all"] %></p>
<table border="1">
    <tr><th>ID</th><th>联系人</th><th>公司</th><th>地区</th><th>地址</th><th>邮编</th><th>电话</th><th>手机</th><th>默认</th><th>大件发货</th><th></th></tr>
    <% foreach (var address in Model.DataSource) { %>
    <tr>
        <td><%: address.ID %></td><td><%: address.Contacts %></td><td><%: address.CompanyName %></td>
        <td><%: address.ProvinceName %> <%: address.CityName %> <%: address.DistrictName %></td><td><%: address.Address %></td>
        <td><%: address.Zip %></td><td><%: address.Tel %></td><td><%: address.Mobile %></td>
        <td><%: address.IsDefault ? "是" : "" %></td><td><%: address.Type ? "是" : "" %></td>
        <td><a href="#" onclick="return edit(<%: address.ID %>);">修改</a>
            <a href="#" onclick="return call('/Dispatching/MailAddressDelete/<%: address.ID %>');">删除</a>
            <a href="#" onclick="return call('/Dispatching/UpdateIsDefault/<%: address.ID %>');">设为默认</a>
            <a href="#" onclick="return call('/Dispatching/UpdatesendOutGoods/<%: address.ID %>');">设为大件发货</a></td>
    </tr>
    <% } %>
</table>
<% Html.RenderPartial("Pager", Model.TotalRecords); %>

<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.App.BMC.UI.ViewModels.WeiXin.WeiXinMenuModel>>" %>
<table border="1">
    <tr><th>ID</th><th>排序</th><th>名称</th><th>关键字或网址</th><th>点击次数</th><th>修改时间</th><th></th></tr>
    <% foreach (var menu in Model.DataSource) { %>
    <tr><td><%: menu.ID %></td><td><%: menu.Order %></td><td><%: menu.MenuName %></td><td><%: menu.KeyOrUrl %></td><td><%: menu.ClickTimes %></td>
        <td><%: menu.ModifyDate %></td><td><a href="/WeiXinManage/UpdateMenu?ID=<%: menu.ID %>">修改</a></td></tr>
    <% } %>
</table>
<p>共 <%: Model.TotalRecords %> 个菜单</p>

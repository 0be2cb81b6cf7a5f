<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.WeiXin.Model.MaterialManage>>" %>
<p>全部 <%: ViewData["all"] %>，文字 <%: ViewData["text"] %>，单图文 <%: ViewData["OneImageText"] %>，多图文 <%: ViewData["MoreImageText"] %></p>
<table border="1">
    <tr><th>ID</th><th>类型</th><th>标题</th><th>摘要</th><th>时间</th><th></th></tr>
    <% foreach (var material in Model.DataSource) { %>
    <tr><td><%: material.ID %></td><td><%: material.MessageType %></td><td><%: material.Title %></td><td><%: material.Abstract %></td><td><%: material.CreateDate %></td>
        <td><a href="/WeiXinManage/UpdateMaterialManages?Id=<%: material.ID %>">修改</a> <a href="/WeiXinManage/WeiXinParticular?ID=<%: material.ID %>">查看</a>
            <a href="#" onclick="return call('/WeiXinManage/DelectMaterial?id=<%: material.ID %>');">删除</a></td></tr>
    <% } %>
</table>
<% Html.RenderPartial("Pager", Model.TotalRecords); %>

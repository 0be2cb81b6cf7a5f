<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.WeiXin.Model.ImageText>>" %>
<table border="1">
    <tr><th>ID</th><th>名称</th><th>图片</th><th>链接</th><th>描述</th><th>添加人</th><th>时间</th></tr>
    <% foreach (var image in Model.DataSource) { %>
    <tr><td><%: image.ID %></td><td><%: image.Name %></td><td><img src="/UploadFile/WeiXin/<%: image.ImgesUrl %>" alt="" width="60" /></td><td><%: image.ChainedUrl %></td>
        <td><%: image.Describe %></td><td><%: image.CreatedBy %></td><td><%: image.DateCreated %></td></tr>
    <% } %>
</table>
<% Html.RenderPartial("Pager", Model.TotalRecords); %>

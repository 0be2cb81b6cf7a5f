<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.WeiXin.Model.MaterialManage>>" %>
<table border="1">
    <tr><th>素材ID</th><th>类型</th><th>标题</th><th>文字</th></tr>
    <% foreach (var material in Model.DataSource) { %>
    <tr><td><%: material.ID %></td><td><%: material.MessageType %></td><td><%: material.Title %></td><td><%: material.MessageType == 1 ? material.Text : "" %></td></tr>
    <% } %>
</table>
<% Html.RenderPartial("Pager", Model.TotalRecords); %>

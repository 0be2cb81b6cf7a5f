<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.Delivery.Model.Template>>" %>
<table border="1">
    <tr><th>ID</th><th>模板名称</th><th>快递公司</th><th>类型</th><th>宽×高</th><th></th></tr>
    <% foreach (var template in Model.DataSource) { %>
    <tr>
        <td><%: template.ID %></td><td><%: template.TemplateName %></td><td><%: template.ExpressName %></td>
        <td><%: template.TemplateType == "S" ? "系统" : "自定义" %></td><td><%: template.Length %>×<%: template.Width %></td>
        <td><a href="/Logistics/PrintTemplateDetail?id=<%: template.ID %>">详情</a>
            <a href="/Logistics/EditPrintTemplate?ID=<%: template.ID %>">编辑</a>
            <a href="#" onclick="return call('/Logistics/DeletePrintTemplate?id=<%: template.ID %>');">删除</a></td>
    </tr>
    <% } %>
</table>
<% Html.RenderPartial("Pager", Model.TotalRecords); %>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>打印模板（共 <%: ViewData["totalCount"] %> 个）</h2>
<p><a href="/Logistics/SetPrintTemplate">添加自定义模板</a></p>
<div id="grid"></div>
<p id="message"></p>
<form method="post" action="/Logistics/DeletePrintTemplates">模板ID（逗号分隔） <input name="IDs" /> <button type="submit">批量删除</button></form>
<script type="text/javascript">
    function load(page) {
        return grid("/Logistics/GetPrintTemplateView?CurrentPageIndex=" + page);
    }
    load(1);
</script>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>会员等级（<%: ViewData["openedCode"] %>）</h2>
<p>直销等级 <%: ViewData["GradeCount"] %> 个 <a href="/Customer/AddGrade">添加等级</a></p>
<div id="grid"></div>
<p id="message"></p>
<form method="post" action="/Customer/DeleteGrades">等级ID（如3,5） <input name="IDs" /> <button type="submit">批量删除</button></form>
<form method="post" action="/Customer/DeleteAll"><button type="submit">全部删除</button></form>
<script type="text/javascript">
    function load(page) {
        return send("POST", "/Customer/GetGradeView", null, function (html) { document.getElementById("grid").innerHTML = html; });
    }
    load(1);
</script>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>单品分组：<%: ViewData["SysGroupName"] %></h2>
<form onsubmit="return search(this);">
    <select name="categoryID"><option>商品分类</option>
    <% foreach (var category in (List<MIDENIA.MetaData.Product.Model.ProductCategory>)ViewData["productCategorys"]) { %><option value="<%: category.ID %>"><%: category.Name %></option><% } %>
    </select>
    <input name="txtSearch" placeholder="请输入商品名称或商家编码" /> <button type="submit">搜索</button>
</form>
<div id="grid"></div>
<form method="post" action="/ItemGroup/ItemGroupEdit">
    <input type="hidden" name="SysGroupID" value="<%: ViewData["SysGroupID"] %>" />
    商品ID|值（如"7481|1,7482|-1"，-1移出分组） <input name="sendDatas" /> <button type="submit">保存</button>
</form>
<script type="text/javascript">
    function search(form) {
        var data = "categoryID=" + encodeURIComponent(form.categoryID.value) + "&txtSearch=" + encodeURIComponent(form.txtSearch.value);
        return send("POST", "/ItemGroup/GetItemGroupView", data, function (html) { document.getElementById("grid").innerHTML = html; });
    }
</script>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>店铺分类</h2>
<p><a href="/Commodity/ClassifyAdd">添加分类</a> 菜单：<%: ViewData["menuCode"] %></p>
<p><% foreach (var channel in (List<MIDENIA.MetaData.Product.Messaging.Classify>)ViewData["GetOpenedOrSum"]) { %>
    <a href="#" onclick="channel = '<%: channel.ChannelCode %>'; return load(1);"><%: channel.Title %>（<%: channel.Count %>）</a>
<% } %></p>
<div id="grid"></div>
<p id="message"></p>
<form method="post" action="/Commodity/AllDeleteClassigy">分类ID（如["1","2"]） <input name="srt" /> <button type="submit">批量删除</button></form>
<h3>修改分类</h3>
<form name="edit" method="post" action="/Commodity/UpdataCommodity">
    <input type="hidden" name="editCategoryId" /><input type="hidden" name="editselClassify" />
    <p>名称 <input name="edittexName" /> SEO标题 <input name="edithidClassify" /> 渠道 <input name="edithidIrrigationDitch" /> <button type="submit">保存</button></p>
</form>
<script type="text/javascript">
    var channel = "<%: ViewData["appCode"] %>";
    function load(page) {
        return grid("/Commodity/CategoryList?CategoryPageIndex=" + page + "&groups=AppCode-" + channel);
    }
    function edit(id) {
        return send("GET", "/Commodity/ClassifyUpdata?ID=" + id, null, function (json) {
            var c = JSON.parse(json), f = document.forms.edit;
            f.editCategoryId.value = c.ID;
            f.editselClassify.value = c.ParentID;
            f.edittexName.value = c.Name;
            f.edithidClassify.value = c.SEOTitle;
            f.edithidIrrigationDitch.value = c.ChannelCode;
        });
    }
    load(1);
</script>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>图片库</h2>
<p><a href="/WeiXinManage/AddOddImageText">添加图片</a> <a href="/WeiXinManage/AddEvenImageText">添加图片（双列）</a></p>
<div id="grid"></div>
<p id="message"></p>
<script type="text/javascript">
    function load(page) { return grid("/WeiXinManage/GetPictureClassify?PictureClassifyPageIndex=" + page); }
    function done(answer) { document.getElementById("message").textContent = answer; load(1); }
    load(1);
</script>
</asp:Content>

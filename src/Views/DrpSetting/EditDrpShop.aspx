<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.Market.Model" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% var shop = (Opened)ViewData["DrpShop"]; %>
<h2>店铺信息</h2>
<p>logo <% if (!string.IsNullOrEmpty(shop.Icon)) { %><img src="/Images/DRP/<%: shop.Icon %>" alt="logo" /><% } %></p>
<form name="upload" method="post" action="/DrpSetting/UploadImage" enctype="multipart/form-data" onsubmit="return upload(this)">
    <input type="hidden" name="appCode" value="<%: ViewData["appCode"] %>" />
    <p>新logo（gif、png、jpg，不超过80KB） <input type="file" name="logo" /> <button type="submit">上传</button> <span id="message"></span></p>
</form>
<form name="shop" method="post" action="/DrpSetting/EditShop">
    <input type="hidden" name="appCode" value="<%: ViewData["appCode"] %>" />
    <input type="hidden" name="LogoUrl" value="<%: shop.Icon %>" />
    <input type="hidden" name="file_upload" />
    <p>店铺名称 <input name="ShopName" value="<%: shop.Title %>" /></p>
    <p>网站标题 <input name="SiteTitle" value="<%: shop.SiteTitle %>" /></p>
    <p>网站地址 <input name="SiteUrl" value="<%: shop.Path %>" /></p>
    <p><button type="submit">保存</button></p>
</form>
<script type="text/javascript">
    function upload(form) {
        var x = new XMLHttpRequest();
        x.open("POST", form.action);
        x.onload = function () {
            var name = x.responseText;
            document.getElementById("message").textContent = name;
            if (/\.(gif|png|jpg|jpeg)$/.test(name)) document.forms.shop.file_upload.value = name;
        };
        x.send(new FormData(form));
        return false;
    }
</script>
</asp:Content>

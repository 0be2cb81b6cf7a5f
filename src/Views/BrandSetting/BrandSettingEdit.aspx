<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>修改品牌</h2>
<form method="post" action="/BrandSetting/BrandSettingEdit">
    <input type="hidden" name="articleID" value="<%: ViewData["articleID"] %>" />
    <p>品牌 <input name="brandName" value="<%: ViewData["brandName"] %>" /> logo <input name="imgUrl" value="<%: ViewData["imgUrl"] %>" /></p>
    <p><textarea name="content" rows="6" cols="80"><%: ViewData["content"] %></textarea></p>
    <button type="submit">保存</button>
</form>

<form method="post" action="/BrandSetting/UploadImage" enctype="multipart/form-data">图片 <input type="file" name="file" /> <button type="submit">上传</button></form>
</asp:Content>

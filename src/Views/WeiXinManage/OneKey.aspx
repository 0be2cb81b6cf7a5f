<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>公众号二维码</h2>
<% if (!string.IsNullOrEmpty((string)ViewData["publicImgUrl"])) { %><p><img src="/UploadFile/WeiXin/<%: ViewData["publicImgUrl"] %>" alt="" /></p><% } %>
<form method="post" action="/WeiXinManage/setOneKey">图片文件名 <input name="PublicImgUrl" value="<%: ViewData["publicImgUrl"] %>" /> <button type="submit">保存</button></form>
<form method="post" action="/WeiXinManage/UploadImage" enctype="multipart/form-data">图片（不超过500KB） <input type="file" name="file" /> <button type="submit">上传</button></form>
</asp:Content>

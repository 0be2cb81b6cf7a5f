<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<object>" %>
<form method="post" action="/WeiXinManage/AddOddImage">
    名称 <input name="txtName" /> 图片文件名 <input name="HidImg" /> 链接 <input name="txtChainedUrl" /> 描述 <input name="HidDescribe" /> <button type="submit">保存</button></form>
<form method="post" action="/WeiXinManage/UploadImage" enctype="multipart/form-data">图片（不超过500KB） <input type="file" name="file" /> <button type="submit">上传</button></form>

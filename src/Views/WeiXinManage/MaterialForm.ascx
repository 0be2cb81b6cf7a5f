<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<string>" %>
<p>类型：1文字（Text）、2单图文、3多图文（第一条为首图文，其余为子图文）；ImgUrl为上传图片得到的文件名，Text为文字或图文正文，Url为空时链到图文详情页。</p>
<form method="post" action="/WeiXinManage/<%: Model %>">
    类型 <select name="type"><option value="1">文字</option><option value="2">单图文</option><option value="3">多图文</option></select><br />
    <textarea name="materialManage" rows="8" cols="100"><%: ViewData["materialManage"] %></textarea><br />
    <button type="submit">保存</button></form>
<form method="post" action="/WeiXinManage/UploadImage" enctype="multipart/form-data">图片（不超过500KB） <input type="file" name="file" /> <button type="submit">上传</button></form>
<form method="post" action="/WeiXinManage/UploadImageNone" enctype="multipart/form-data">图片（不限大小） <input type="file" name="file" /> <button type="submit">上传</button></form>

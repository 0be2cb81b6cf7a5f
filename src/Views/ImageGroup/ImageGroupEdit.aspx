<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>首页轮播</h2>
<table border="1">
    <tr><th>ID</th><th>图片</th><th>链接</th><th>排序</th></tr>
    <% foreach (var image in (List<MIDENIA.MetaData.DRP.Model.ImageGroup>)ViewData["imageGroups"]) { %>
    <tr><td><%: image.ID %></td><td><%: image.ImageUrl %></td><td><%: image.Hyperlink %></td><td><%: image.SortOrder %></td></tr>
    <% } %>
</table>
<form method="post" action="/ImageGroup/ImageGroupEdit" onsubmit="this.sendDatas.value = this.sendDatas.value.replace(/</g, '&amp;lt;');">
    <input type="hidden" name="SysGroupID" value="<%: ViewData["SysGroupID"] %>" />
    <p>改动（action为A加入、M修改、D删除，M和D带id）</p>
    <textarea name="sendDatas" rows="4" cols="80">&lt;values&gt;&lt;entity action="A" sort="1" linkUrl=""&gt;/UploadFile/ImageGroup/1.jpg&lt;/entity&gt;&lt;/values&gt;</textarea>
    <button type="submit">保存</button>
</form>

<form method="post" action="/ImageGroup/UploadImage" enctype="multipart/form-data">图片 <input type="file" name="file" /> <button type="submit">上传</button></form>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>海报</h2>
<p>描述 <input id="desc" value="<%: ViewData["Where"] %>" /> <button onclick="return load(1);">查询</button></p>
<table border="1" id="posters"></table>
<p id="message"></p>
<form method="post" action="/WeiXinManage/SaveSpread">海报ID（新海报为0） <input name="ID" value="0" /> 描述 <input name="Desciption" /> 图片文件名 <input name="ImgUrl" /> <button type="submit">保存</button></form>
<form onsubmit="return send('POST', '/WeiXinManage/BatchDelRow', 'IDs=' + encodeURIComponent(this.ids.value), done);">海报ID（如[1,2]） <input name="ids" /> <button type="submit">删除</button></form>
<form method="post" action="/WeiXinManage/UploadImage" enctype="multipart/form-data">图片（不超过500KB） <input type="file" name="file" /> <button type="submit">上传</button></form>
<script type="text/javascript">
    function load(page) {
        return send("GET", "/WeiXinManage/GetFriendView?desc=" + encodeURIComponent(document.getElementById("desc").value), null, function (json) {
            var rows = "<tr><th>ID</th><th>描述</th><th>图片</th><th></th></tr>";
            JSON.parse(json).forEach(function (p) {
                rows += "<tr><td>" + p.ID + "</td><td></td><td>" + p.CircleImg + "</td><td><a href='/WeiXinManage/GetFriendsCircle?ID=" + p.ID + "'>查看</a> <a href='#' onclick=\"return call('/WeiXinManage/DeleteFriendsCircle?ID=" + p.ID + "');\">删除</a></td></tr>";
            });
            document.getElementById("posters").innerHTML = rows;
            JSON.parse(json).forEach(function (p, i) { document.getElementById("posters").rows[i + 1].cells[1].textContent = p.Description; });
        });
    }
    function done(answer) { document.getElementById("message").textContent = answer; load(1); }
    load(1);
</script>
</asp:Content>

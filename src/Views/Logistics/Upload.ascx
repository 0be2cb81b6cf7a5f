<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<string>" %>
<%-- 上传面单图片，地址填入表单edit中名为Model的输入框 --%>
<form onsubmit="return upload(this);">面单图片 <input type="file" name="file" /> <button type="submit">上传</button></form>
<script type="text/javascript">
    function upload(form) {
        var x = new XMLHttpRequest();
        x.open("POST", "/Logistics/UploadImage");
        x.onload = function () { document.forms.edit.elements.namedItem("<%: Model %>").value = x.responseText; };
        x.send(new FormData(form));
        return false;
    }
</script>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>正在导入</h2>
<p id="progress"></p>
<script type="text/javascript">
    function poll() {
        var x = new XMLHttpRequest();
        x.open("POST", "/ImportGoods/StartExecuteImport");
        x.onload = function () {
            var r = JSON.parse(x.responseText);
            if (r.Code) { document.getElementById("progress").innerHTML = r.Message; return; }
            document.getElementById("progress").innerHTML = "成功 " + r.SuccessCount + "，失败 " + r.FailCount;
            if (!r.Finished) setTimeout(poll, 1000);
            else location.href = r.FailCount > 0 ? "/ImportGoods/ImportFail" : "/ImportGoods/ImportSucceed";
        };
        x.send();
    }
    poll();
</script>
</asp:Content>

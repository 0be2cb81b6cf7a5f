<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>修改素材</h2>
<p><%: ViewData["refresh"] %></p>
<% Html.RenderPartial("MaterialForm", "EditMaterialManage"); %>
<script type="text/javascript">
    // 文字中的引号已转义为可放入单引号字符串；文字和单图文只提交一条素材
    var form = document.forms[0], model = JSON.parse('<%= ViewData["materialManage"] %>'), first = model.materialManageList[0] || {};
    form.type.value = first.MessageType || 1;
    form.materialManage.value = JSON.stringify(model);
    form.onsubmit = function () { if (form.type.value != "3") form.materialManage.value = JSON.stringify(JSON.parse(form.materialManage.value).materialManageList[0]); };
</script>
</asp:Content>

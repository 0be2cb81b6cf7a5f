<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>物流公司</h2>
<p><a href="/Dispatching/AddLogisticsCompany">添加物流公司</a></p>
<div id="grid"></div>
<p id="message"></p>
<form method="post" action="/Dispatching/AllDeleteLogistics">物流公司ID（如["1","2"]） <input name="srt" /> <button type="submit">批量删除</button></form>
<h3>修改物流公司</h3>
<form name="edit" method="post" action="/Dispatching/SetUpdateLogistics">
    <input type="hidden" name="ModifyHidLogisticsCompanyID" />
    <p>名称 <input name="ModifytxtLogistics" /> 简称 <input name="ModifytxtJaneSpell" /> 电话 <input name="ModifyLogisticsPhone" />
       状态 <select name="ModifyrdStatus"><option value="N">启用</option><option value="D">停用</option></select>
       <button type="submit">保存</button></p>
</form>
<script type="text/javascript">
    function load(page) {
        return grid("/Dispatching/LogisticsList?CurrentPageSize=15&groups=q1&logisticsCompanyPageIndex=" + page);
    }
    function edit(id) {
        return send("POST", "/Dispatching/GetLogisticsCompany", "companyId=" + id, function (json) {
            var c = JSON.parse(json), f = document.forms.edit;
            f.ModifyHidLogisticsCompanyID.value = c.ID;
            f.ModifytxtLogistics.value = c.Name;
            f.ModifytxtJaneSpell.value = c.JaneSpell;
            f.ModifyLogisticsPhone.value = c.Tel;
            f.ModifyrdStatus.value = c.Status;
        });
    }
    load(1);
</script>
</asp:Content>

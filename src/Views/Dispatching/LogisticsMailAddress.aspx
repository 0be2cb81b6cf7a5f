<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>发货地址</h2>
<p><a href="/Dispatching/AddMailAddress">添加发货地址</a></p>
<div id="grid"></div>
<p id="message"></p>
<form method="post" action="/Dispatching/AllDeleteMailAddress">地址ID（如["1","2"]） <input name="srt" /> <button type="submit">批量删除</button></form>
<h3>修改发货地址</h3>
<form name="edit" method="post" action="/Dispatching/UpdataMailAddressLogistics">
    <input type="hidden" name="hidAddressID" />
    <p>联系人 <input name="ModifytxtContacts" /> 公司 <input name="ModifytxtCompsany" /></p>
    <p><% Html.RenderPartial("Region", "Modify"); %></p>
    <p>地址 <input name="ModifyLogisticsPhone" /> 邮编 <input name="ModifytxtZipCode" /></p>
    <p>电话 <input name="ModifytxtZone" />-<input name="ModifytxtTelephone" /> 手机 <input name="ModifytxtCellphone" /></p>
    <p><button type="submit">保存</button></p>
</form>
<script type="text/javascript">
    function load(page) {
        return grid("/Dispatching/GetMailAddressLogistics?CurrentPageSize=15&groups=q1&logisticsAddressPageIndex=" + page);
    }
    function edit(id) {
        return send("POST", "/Dispatching/GetMailAddRess", "mailAddRessId=" + id, function (json) {
            var a = JSON.parse(json), f = document.forms.edit, tel = (a.Tel || "").split("-");
            f.hidAddressID.value = a.ID;
            f.ModifytxtContacts.value = a.Contacts;
            f.ModifytxtCompsany.value = a.CompanyName;
            f.ModifyLogisticsPhone.value = a.Address;
            f.ModifytxtZipCode.value = a.Zip;
            f.ModifytxtZone.value = tel[0];
            f.ModifytxtTelephone.value = tel[1] || "";
            f.ModifytxtCellphone.value = a.Mobile;
            f.ModifyselProvince.value = a.ProvinceID;
            fill(f.ModifyselCity, "/Dispatching/GetCity/" + a.ProvinceID, areaName, a.CityID);
            fill(f.ModifyselArea, "/Dispatching/Area/" + a.CityID, areaName, a.DistrictID);
        });
    }
    load(1);
</script>
</asp:Content>

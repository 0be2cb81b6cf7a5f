<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>添加物流公司</h2>
<form method="post" action="/Dispatching/AddLogistics">
    <p>名称 <input name="txtLogistics" /></p>
    <p>简称 <input name="txtJaneSpell" /></p>
    <p>电话 <input name="LogisticsPhone" /></p>
    <p>状态 <label><input type="radio" name="rdStatus" value="N" checked="checked" />启用</label>
       <label><input type="radio" name="rdStatus" value="D" />停用</label></p>
    <p><button type="submit">保存</button></p>
</form>
</asp:Content>

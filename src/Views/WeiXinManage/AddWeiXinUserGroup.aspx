<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>添加分组</h2>
<form method="post" action="/WeiXinManage/AddWeiXinUserGroup">
    分组名称 <input name="groupName" /> <button type="submit">添加</button>
</form>
</asp:Content>

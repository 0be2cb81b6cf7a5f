<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>添加菜单</h2>
<% Html.RenderPartial("FunctionList", ViewData["FunctionType"]); %>
<p>menu的ParentID为0时是一级菜单；type为click时点击回复素材MaterialManageID（或materialManage中的文字Text），否则打开Url。</p>
<form method="post" action="/WeiXinManage/AddMenus">
    <textarea name="weiXinMenuModelString" rows="8" cols="100"><%: ViewData["weiXinMenuModel"] %></textarea><br />
    链接（逗号分隔） <input name="MaterialPlus" /> <button type="submit">保存</button></form>
<p><a href="/WeiXinManage/SeleteMaterialManage">选择素材</a> <a href="/WeiXinManage/GetParentMenu">一级菜单</a></p>
</asp:Content>

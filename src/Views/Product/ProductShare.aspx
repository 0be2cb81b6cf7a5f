<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>商品分享</h2>
<form method="post" action="/Product/GetProductShare"><input type="hidden" name="CurrentPageIndex" value="1" /><input type="hidden" name="Type" value="1" />
    商品ID <input name="Where" /> <button>一级分享</button></form>
<% Html.RenderAction("GetProductShare", new { currentPageIndex = 0, where = "" }); %>
</asp:Content>

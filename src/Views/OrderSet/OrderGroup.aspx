<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>客服标签</h2>
<p><a href="/OrderSet/OrderGroup">客服标签</a> <a href="/OrderSet/AddOrderGroup">新增</a> <a href="/OrderSet/ModifyOrderGroup">修改</a> <a href="/OrderSet/RemoveOrderGroup">删除</a></p>
</asp:Content>

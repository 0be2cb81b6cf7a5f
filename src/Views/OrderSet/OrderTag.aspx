<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>自定义标签</h2>
<p><a href="/OrderSet/AddOrderTag">新增标签</a> <a href="/OrderSet/ModifyOrderTag">修改标签</a> <a href="/OrderSet/RemoveOrderTag">删除标签</a></p>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>设置详情</h2>
<p><a href="/DrpSetting/Index">返回</a></p>
</asp:Content>

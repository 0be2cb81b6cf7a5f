<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>回复帮助</h2>
<p>自定义菜单（回复消息类型）和自动回复规则以素材回复粉丝；未填写原文链接的图文，链接到图文详情页。</p>
</asp:Content>

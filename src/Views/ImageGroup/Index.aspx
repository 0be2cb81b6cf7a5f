<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>首页轮播</h2>
<p><a href="/ImageGroup/ImageGroupList?appCode=<%: Request["appCode"] ?? "C001" %>">首页轮播</a></p>
</asp:Content>

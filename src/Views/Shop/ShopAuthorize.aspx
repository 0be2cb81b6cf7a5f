<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>店铺授权</h2>
<p>淘宝店铺 <%: Request.QueryString["taobao_user_nick"] %> 的授权已处理。<a href="/Shop/Index">店铺列表</a></p>
</asp:Content>

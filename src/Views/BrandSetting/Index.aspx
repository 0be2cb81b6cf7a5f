<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>品牌设置</h2>
<p><a href="/BrandSetting/BrandSettingList?appCode=<%: Request["appCode"] ?? "C001" %>">品牌设置</a></p>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>单品分组</h2>
<p><a href="/ItemGroup/ItemGroupList?appCode=<%: Request["appCode"] ?? "C001" %>">单品分组</a></p>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>疑似订单</h2>
<p><a href="/OrderSet/GetSuspiciousUpdataTrue">自动取消疑似订单</a> <a href="/OrderSet/GetSuspiciousUpdataFales">不自动取消</a></p>
</asp:Content>

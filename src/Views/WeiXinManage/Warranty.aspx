<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.WeiXin.Model" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% var warranty = (Warranty)ViewData["warranty"] ?? new Warranty(); %>
<h2>公众号授权</h2>
<p>服务器地址(URL)：<%: ViewData["DrpUrl"] %></p>
<% Html.RenderPartial("WarrantyForm", warranty); %>
<p><a href="/WeiXinManage/Empower">高级授权</a> <a href="/WeiXinManage/WarrantyHelperArticle">授权帮助</a></p>
</asp:Content>

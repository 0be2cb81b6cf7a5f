<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.WeiXin.Model" %>
<%@ Import Namespace="V5ESB.Utilities" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% var share = (DRPShare)ViewData["DrpShare"] ?? new DRPShare(); %>
<h2>分享文案（<%: ViewData["ShopName"] %>）</h2>
<form method="post" action="/WeiXinManage/EditShare">
    <textarea name="shareView" rows="4" cols="100"><%: share.ToJson() %></textarea><br /> <button type="submit">保存</button></form>
</asp:Content>

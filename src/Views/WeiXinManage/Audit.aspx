<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.WeiXin.Model" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% var audit = (DistributorsAudit)ViewData["audit"]; %>
<h2>分销商审核</h2>
<form method="post" action="/WeiXinManage/SaveAudit">会员成为分销商
    <select name="NeedExamine"><option value="1"<%= audit.NeedExamine == 1 ? " selected" : "" %>>需要审核</option><option value="0"<%= audit.NeedExamine == 0 ? " selected" : "" %>>不需要审核</option></select>
    <button type="submit">保存</button></form>
</asp:Content>

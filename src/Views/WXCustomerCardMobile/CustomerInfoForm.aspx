<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Mobile.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.WeiXin.Model" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>会员资料</h2>
<form>
<% foreach (var field in (List<SelfFieldName>)ViewData["selfFieldNames"]) { %>
    <p><%: field.FieldName %> <input type="<%: field.TextInputKey %>" name="<%: field.FieldName %>"<%= field.IsAllowNull ? "" : " required" %> /></p>
<% } %>
</form>
</asp:Content>

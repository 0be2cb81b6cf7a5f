<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Mobile.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.WeiXin.Model" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% var material = (MaterialManage)ViewData["ImageParticular"]; %>
<% if (material == null) { %><p>没有这篇图文</p><% } else { %>
<h2><%: material.Title %></h2>
<p><%: material.CreateDate %></p>
<% if (!string.IsNullOrEmpty(material.ImgUrl)) { %><p><img src="<%: ViewData["SiteUrl"] %>UploadFile/WeiXin/<%: material.ImgUrl %>" alt="" /></p><% } %>
<div><%= material.Text %></div>
<% } %>
</asp:Content>

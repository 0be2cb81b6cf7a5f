<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.WeiXin.Model" %>
<%@ Import Namespace="V5ESB.Utilities" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% var recruit = (Recruit)ViewData["recruit"]; %>
<h2>分销商招募</h2>
<% if (!string.IsNullOrEmpty(recruit.ImgUrl)) { %><p><img src="/UploadFile/WeiXin/<%: recruit.ImgUrl %>" alt="" /> <%: recruit.IsEnable ? "启用" : "停用" %></p><% } %>
<form method="post" action="/WeiXinManage/SaveRecruit">
    <textarea name="strRecruit" rows="3" cols="100"><%: recruit.ToJson() %></textarea><br /> <button type="submit">保存</button></form>
<form method="post" action="/WeiXinManage/UploadImage" enctype="multipart/form-data">图片（不超过500KB） <input type="file" name="file" /> <button type="submit">上传</button></form>
</asp:Content>

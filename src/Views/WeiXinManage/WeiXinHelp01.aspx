<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>素材帮助</h2>
<p>文字素材用于文字回复；单图文是一篇图文；多图文的第一篇为封面，其后各篇为子图文。图文的图片先上传，再把得到的文件名填入ImgUrl。</p>
</asp:Content>

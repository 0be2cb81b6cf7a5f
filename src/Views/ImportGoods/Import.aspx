<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>导入店铺 <%: Session["Code"] %> 的全部商品</h2>
<form method="post" action="/ImportGoods/StartImport"><input type="hidden" name="Code" value="<%: Session["Code"] %>" /><button>开始导入</button></form>
<p>开始后：<a href="/ImportGoods/ExecuteImport">查看导入进度</a></p>
</asp:Content>

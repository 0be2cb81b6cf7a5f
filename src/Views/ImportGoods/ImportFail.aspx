<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% var failed = ViewData["list"] as List<long> ?? new List<long>(); %>
<h2>导入结束</h2>
<p>成功 <%: Session["SucceedCount"] %> 个，失败 <%: failed.Count %> 个：</p>
<table border="1"><tr><th>淘宝商品ID</th></tr>
<% foreach (long numIID in failed) { %><tr><td><%: numIID %></td></tr><% } %>
</table>
<form method="post" action="/ImportGoods/StartImportFail">重新导入 <input name="multiNumID" size="60" value="[<%: string.Join(",", failed) %>]" /> <button>导入</button></form>
<p>开始后：<a href="/ImportGoods/ExecuteImport">查看导入进度</a></p>
</asp:Content>

<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.App.BMC.UI.ViewModels.Product.ProductSharePlus>>" %>
<% string crumb = (Session["ProductShareCrumb"] ?? "").ToString(); %>
<p><% foreach (string part in crumb.Split(',')) { %>
    <% if (part.Contains("|")) { %> &gt; <a href="<%: part.Split('|')[1] %>"><%: part.Split('|')[0] %></a><% } else { %><%= part %><% } %>
<% } %></p>
<table><tr><th>分享ID</th><th>商品ID</th><th>分享人</th><th>下一级</th></tr>
<% foreach (var share in Model.DataSource ?? new List<MIDENIA.App.BMC.UI.ViewModels.Product.ProductSharePlus>()) { %>
<tr><td><%: share.productShare.ID %></td><td><%: share.productShare.ProductID %></td><td><%: share.productShare.LoginName %></td>
    <td><% if (share.isNext) { %><form method="post" action="/Product/GetProductShare"><input type="hidden" name="CurrentPageIndex" value="1" /><input type="hidden" name="Type" value="2" />
        <input type="hidden" name="Where" value="<%: share.productShare.ID %>" /><input type="hidden" name="Depth" value="<%: crumb.Split(',').Length %>" /><button>查看</button></form><% } %></td></tr>
<% } %></table>
<p>共 <%: Model.TotalRecords %> 个分享</p>

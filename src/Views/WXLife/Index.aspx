<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.App.BMC.UI.ViewModels.WeiXin" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>类目属性</h2>
<table>
    <tr><th>属性</th><th>值</th><th>多选</th><th>商品属性</th><th>用户输入</th><th>枚举</th></tr>
    <% foreach (var prop in (List<WXLifeModel>)ViewData["wxLifePropList"]) { %>
    <tr><td><%: prop.Name %><%: prop.IsMust ? " *" : "" %></td><td><input name="prop_<%: prop.ID %>" /> <%: prop.Unit %></td>
        <td><%: prop.IsMulti ? "是" : "否" %></td><td><%: prop.IsItemProp ? "是" : "否" %></td><td><%: prop.IsInput ? "是" : "否" %></td><td><%: prop.IsEnum ? "是" : "否" %></td></tr>
    <% } %>
</table>
</asp:Content>

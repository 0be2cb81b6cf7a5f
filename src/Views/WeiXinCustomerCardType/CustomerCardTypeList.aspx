<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<%@ Import Namespace="MIDENIA.MetaData.WeiXin.Model" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>会员卡</h2>
<p><a href="/WeiXinCustomerCardType/AddCustomerCardType">添加会员卡</a></p>
<table>
    <tr><th>卡名称</th><th>卡号前缀</th><th>起始号</th><th>生成数量</th><th>排除尾数</th><th>卡面</th><th>已发放</th><th></th></tr>
    <% foreach (var card in (List<CustomerCardType>)ViewData["customerCardTypes"]) { %>
    <tr><td><%: card.CardName %></td><td><%: card.CardFrontNumer %></td><td><%: card.CardStartNumber %></td><td><%: card.CreateNum %></td>
        <td><%: card.RemoveEndNumber %></td><td><%: card.CardImgUrl %></td><td><%: card.HandOutNum %></td>
        <td><a href="#" onclick="return check('CheckCanEdit', function () { location.href = '/WeiXinCustomerCardType/CustomerCardTypeEdit'; });">编辑</a>
            <a href="#" onclick="return check('CheckCanDel', function () { send('POST', '/WeiXinCustomerCardType/CustomerCardTypeDel', null, function (r) { r == 'ok' ? location.reload() : show(r); }); });">删除</a></td></tr>
    <% } %>
</table>
<p id="message"></p>
<script type="text/javascript">
    function show(text) { document.getElementById("message").textContent = text; }
    function check(action, then) {
        return send("POST", "/WeiXinCustomerCardType/" + action, null, function (r) { r == "ok" ? then() : show("会员卡已发放，不能修改或删除"); });
    }
</script>
</asp:Content>

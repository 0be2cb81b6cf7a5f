<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<List<MIDENIA.MetaData.Delivery.Messaging.ToDeliveryFee>>" %>
<%-- 运费行：第0行为全国，其后为指定地区，最后一行空行可新加 --%>
<table border="1">
    <tr><th>目的地区ID（逗号分隔）</th><th>目的地名称</th><th>首件/首重</th><th>首费</th><th>续件/续重</th><th>续费</th></tr>
    <% for (int j = 0; j < Model.Count; j++) { var fee = Model[j]; %>
    <tr><td><% if (j > 0) { %><input name="furniture_areas_n<%: j %>" value="<%: fee.Destination %>" /><% } else { %>全国<% } %></td>
        <td><% if (j > 0) { %><input name="furniture_areas_name_n<%: j %>" value="<%: fee.Area %>" /><% } %></td>
        <td><input name="StartStandard<%: j %>" value="<%: fee.StartStandard %>" /></td><td><input name="StartFee<%: j %>" value="<%: fee.StartFee %>" /></td>
        <td><input name="StartAddStandard<%: j %>" value="<%: fee.AddStandard %>" /></td><td><input name="StartAddFee<%: j %>" value="<%: fee.AddFee %>" /></td></tr>
    <% } %>
</table>
<p>指定地区的运费行数 <input name="HidResult" value="<%: Model.Count - 2 %>" /> <button type="submit">保存</button></p>

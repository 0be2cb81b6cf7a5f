<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% Html.RenderPartial("Ajax"); %>
<h2>订单列表</h2>
<p>渠道 <%: ViewData["appCode"] %> 菜单 <%: ViewData["menuCode"] %></p>
<p>条件 <input id="where" /> 分组 <input id="groups" value="AppCode-<%: ViewData["appCode"] ?? "PLATFORM" %>,X1,Y0,Z0" /> <button onclick="return load(1);">查询</button></p>
<div id="grid"></div>
<p id="message"></p>
<h3>淘宝订单下载</h3>
<p><a href="#" onclick="return ask('/OrderForm/IsOutOfDate');">授权过期的店铺</a> <a href="#" onclick="return ask('/OrderForm/StartDownloadOrder');">开始下载</a>
   <a href="#" onclick="return ask('/OrderForm/GetDownloadOrderStatus');">下载进度</a> <a href="#" onclick="return ask('/OrderForm/ClearDownloadOrder');">结束下载</a>
   <a href="#" onclick="return ask('/OrderForm/GetOrderLogistics');">物流公司</a></p>
<h3>发货</h3>
<form method="post" action="/OrderForm/BatchSend">批量发货 <textarea name="batchSend" cols="80"><%: ViewData["OrderSendList"] %></textarea> <button type="submit">发货</button></form>
<form method="post" action="/OrderForm/CheckSend">订单ID（如["1","2"]） <input name="srt" /> 物流公司 <input name="hiddenLogistics" /> <button type="submit">发货</button></form>
<form method="post" action="/OrderForm/UpdateLogistics">订单（如{"Order":{"ID":1,"ExpressName":"顺丰速运","ExpressNumber":"SF1"}}） <input name="orderViewStr" size="60" />
    <label><input type="checkbox" name="check" value="1" />同时发货</label> <button type="submit">修改物流</button></form>
<h3>批量修改（订单ID如["1","2"]）</h3>
<form method="post" action="/OrderForm/DelayReceiveTime">订单ID <input name="multiOrderIdStr" /> 天数 <input name="days" /> <button type="submit">延长收货时间</button></form>
<form method="post" action="/OrderForm/ChangeRemark">订单ID <input name="multiOrderIdStr" /> 备注 <input name="remark" /> <button type="submit">修改备注</button></form>
<form method="post" action="/OrderForm/ModifyOrderTagId">订单ID-标签ID（如["1-2"]） <input name="multiOrderIdStr" /> <button type="submit">标记标签</button></form>
<form method="post" action="/OrderForm/GetDivide">订单ID <input name="divide" /> 渠道 <input name="appCode" /> <button type="submit">分单</button></form>
<form method="post" action="/OrderForm/ChangePrice">订单号 <input name="ordernumber" /> 改价（负数为减价） <input name="price" /> 备注 <input name="changepriceremark" /> <button type="submit">修改价格</button></form>
<h3>导出与打印</h3>
<form method="get" action="/OrderForm/ExportOrder">订单号（逗号分隔） <input name="multiOrderNo" /> <button type="submit">导出Excel</button></form>
<form method="get" action="/OrderForm/PrintPreview">订单ID（逗号分隔） <input name="expressIDs" /> <button type="submit">打印预览</button></form>
<form method="get" action="/OrderForm/JudgeIsCanPrint">订单ID <input name="orderID" /> <button type="submit">能否打印</button></form>
<script type="text/javascript">
    function load(page) {
        return grid("/OrderForm/OrderTableList?orderPageIndex=" + page + "&Where=" + encodeURIComponent(document.getElementById("where").value)
            + "&Groups=" + encodeURIComponent(document.getElementById("groups").value));
    }
    function ask(url) {
        return send("POST", url, null, function (answer) { document.getElementById("message").textContent = answer; });
    }
    load(1);
</script>
</asp:Content>

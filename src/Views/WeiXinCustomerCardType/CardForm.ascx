<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl" %>
<%@ Import Namespace="MIDENIA.MetaData.WeiXin.Model" %>
<%-- 会员卡类型表单：自定义字段每项为"名称&输入类型&是否可空(True/False)"，以@分隔 --%>
<% var card = ViewData["customerCardType"] as CustomerCardType ?? new CustomerCardType();
   var fields = (List<SelfFieldName>)ViewData["SelfFieldNames"]; %>
<form name="card" method="post">
    <p>卡名称 <input name="customerCardName" value="<%: card.CardName %>" /></p>
    <p>卡号前缀 <input name="cardFrontNumer" value="<%: card.CardFrontNumer %>" /> 起始号 <input name="cardStartNumber" value="<%: card.CardStartNumber %>" />
        生成数量 <input name="createNum" value="<%: card.CreateNum %>" /> 排除尾数 <input name="removeEndNumber" value="<%: card.RemoveEndNumber %>" /></p>
    <p>卡面图片 <input name="cardImgUrl" value="<%: card.CardImgUrl %>" /></p>
    <p>自定义字段 <input name="selfFieldNameDatas" size="80"
        value="<%: string.Join("@", fields.Select(f => f.FieldName + "&" + f.TextInputValue + "&" + f.IsAllowNull)) %>" /></p>
    <p>输入类型：<%: string.Join("、", ((List<SelfTextInputType>)ViewData["SelfTextInputTypes"]).Select(t => t.TextInputValue)) %></p>
    <button type="submit">保存</button>
</form>
<form onsubmit="return upload(this);">卡面上传 <input type="file" name="file" /> <button type="submit">上传</button> <span id="message"></span></form>
<script type="text/javascript">
    function upload(form) {
        var x = new XMLHttpRequest();
        x.open("POST", "/WeiXinCustomerCardType/UploadImage");
        x.onload = function () {
            if (/^\d+\.\w+$/.test(x.responseText)) document.forms.card.cardImgUrl.value = "/UploadFile/WeiXin/CustomerCard/" + x.responseText;
            else document.getElementById("message").textContent = x.responseText;
        };
        x.send(new FormData(form));
        return false;
    }
</script>

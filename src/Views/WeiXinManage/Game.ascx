<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<string>" %>
<%@ Import Namespace="MIDENIA.MetaData.WeiXin.Model" %>
<% var activity = (ActivityAwards)ViewData["activityAward"] ?? new ActivityAwards(); %>
<h2><%: activity.ActivityTypeName %>：<%: activity.AwardsName %></h2>
<p>活动截止 <%: ViewData["finishDate"] %>，您还有 <span id="left"><%: ViewData["drawTimes"] %></span> 次抽奖机会</p>
<table border="1">
    <tr><th>奖项</th><th>奖品</th><th>剩余</th></tr>
    <% foreach (Award award in (List<Award>)ViewData["awardSets"]) { %><tr><td><%: award.AwardGrade %></td><td><%: award.CommodityName %></td><td><%: award.LeftAwardsNumber %></td></tr><% } %>
</table>
<p><button onclick="draw()">抽奖</button> <span id="result"></span></p>
<h3>中奖名单</h3>
<ul><% foreach (AwardsManageView record in (List<AwardsManageView>)ViewData["awardRecords"]) { %><li><%: record.NickName %> <%: record.AwardGrade %> <%: record.AwardName %></li><% } %></ul>
<p><a href="/WeiXinManage/MyAwardsRecordPage?openID=<%: ViewData["weiXinUserOpenID"] %>&activityType=<%: Model %>">我的奖品</a></p>
<script type="text/javascript">
    var openID = "<%: ViewData["weiXinUserOpenID"] %>", activityID = "<%: ViewData["activityID"] %>", drawTimes = <%: ViewData["drawTimes"] %>;
    var prizes = [["specialAward", <%: ViewData["spacialPrizeProbability"] %>], ["firstAward", <%: ViewData["firstPrizeProbability"] %>],
        ["secondAward", <%: ViewData["secondPrizeProbability"] %>], ["thirdAward", <%: ViewData["thirdPrizeProbability"] %>]];
    function post(url, data, done) {
        var x = new XMLHttpRequest();
        x.open("POST", url);
        x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
        x.onload = function () { done(x.responseText); };
        x.send(data + "&openID=" + openID + "&activityID=" + activityID);
    }
    function show(text) { document.getElementById("result").innerHTML = text; }
    function draw() {
        if (drawTimes <= 0) return show("您的抽奖机会已用完");
        document.getElementById("left").textContent = --drawTimes;
        post("/WeiXinManage/DrawTimesDeal", "", function () {
            for (var i = 0, r = Math.random(), sum = 0; i < prizes.length; i++) {
                if (r < (sum += prizes[i][1])) return post("/WeiXinManage/WinPrizeDeal", "awards=" + prizes[i][0], won);
            }
            show("很遗憾，没有中奖");
        });
    }
    function won(answer) {
        if (answer == "product") show('恭喜中奖！<a href="/WeiXinManage/DeliveryAddressPortal?openID=' + openID + '&activityType=<%: Model %>">填写收货地址</a>');
        else show(answer == "noRepertory" ? "奖品已发完" : answer);
    }
</script>

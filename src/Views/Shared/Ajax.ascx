<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl" %>
<script type="text/javascript">
    function send(method, url, data, done) {
        var x = new XMLHttpRequest();
        x.open(method, url);
        x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
        x.setRequestHeader("X-Requested-With", "XMLHttpRequest");
        x.onload = function () { if (done) done(x.responseText); };
        x.send(data);
        return false;
    }
    function grid(url) {
        return send("GET", url, null, function (html) { document.getElementById("grid").innerHTML = html; });
    }
    function call(url) {
        return send("POST", url, null, function (answer) { document.getElementById("message").textContent = answer; load(1); });
    }
    function fill(select, url, text, value) {
        send("GET", url, null, function (json) {
            select.length = 1;
            JSON.parse(json).forEach(function (o) { select.add(new Option(text(o), o.ID, false, o.ID == value)); });
        });
    }
</script>

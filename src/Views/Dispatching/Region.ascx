<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<string>" %>
<%@ Import Namespace="MIDENIA.MetaData.Area.Model" %>
省 <select name="<%: Model %>selProvince" onchange="pick(this, 'City', '/Dispatching/GetCity/')"><option value="0"></option>
<% foreach (Area area in (ViewData["Province"] as List<Area>) ?? new List<Area>()) { %><option value="<%: area.ID %>"><%: area.Name %></option><% } %></select>
市 <select name="<%: Model %>selCity" onchange="pick(this, 'Area', '/Dispatching/Area/')"><option value="0"></option></select>
区 <select name="<%: Model %>selArea" onchange="pick(this)"><option value="0"></option></select>
<input type="hidden" name="<%: Model %>hideselProvince" value="" />
<input type="hidden" name="<%: Model %>hideselCity" value="" />
<input type="hidden" name="<%: Model %>hideselArea" value="" />
<script type="text/javascript">
    function areaName(area) { return area.Name; }
    function pick(select, next, url) {
        select.form[select.name.replace("sel", "hidesel")].value = select.options[select.selectedIndex].text;
        if (next) fill(select.form["<%: Model %>sel" + next], url + select.value, areaName);
    }
    <% if (ViewData["Province"] == null) { %>fill(document.getElementsByName("<%: Model %>selProvince")[0], "/Dispatching/Province", areaName);<% } %>
</script>

<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<string>" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="MIDENIA.MetaData.WeiXin.Model" %>
<%@ Import Namespace="V5ESB.Utilities" %>
<p>可链接的功能：<% foreach (var function in (Model ?? "[]").JsonDeserialize<List<Function>>()) { %><%: function.Name %>（<%: function.Url %>） <% } %></p>

<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<int>" %>
<p>共 <%: Model %> 条 <% for (int page = 1; page <= (Model + 14) / 15; page++) { %><a href="#" onclick="return load(<%: page %>);"><%: page %></a> <% } %></p>

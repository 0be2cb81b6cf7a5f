<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.Customer.View.CustomerReport>>" %>
<p>直销 <%: ViewData["ZhiXiao"] %></p>
<% Html.RenderPartial("CustomerRows", Model); %>

<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.Customer.View.CustomerReport>>" %>
<p>分销 <%: ViewData["FenXiao"] %></p>
<% Html.RenderPartial("CustomerRows", Model); %>

<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.Customer.View.CustomerReport>>" %>
<p>全部 <%: ViewData["QuanBu"] %></p>
<% Html.RenderPartial("CustomerRows", Model); %>

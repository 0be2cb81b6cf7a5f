<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.Order.View.OrderReport>>" %>
<% Html.RenderPartial("OrderWholeView", Model); %>

<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MIDENIA.Framework.Web.Mvc.PagedList<MIDENIA.MetaData.Customer.View.CustomerDistributionReport>>" %>
<% Html.RenderPartial("DistributorsView", Model); %>

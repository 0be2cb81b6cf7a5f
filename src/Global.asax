<%@ Application Inherits="MIDENIA.App.BMC.UI.MvcApplication" Language="C#" %>

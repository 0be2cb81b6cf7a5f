/*
 * Configures the MVC application once at start. The Combres route is registered before areas and
 * the default route, so its URLs are matched first. The settings, cache and logging factories are
 * then given their web implementations, and debug mode is turned off. The logging factory has to
 * be initialised before GetLogger writes the start message.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using MIDENIA.Framework.Caching;
using MIDENIA.Framework.Configuration;
using MIDENIA.Framework.Const;
using MIDENIA.Framework.Logging;

namespace MIDENIA.App.BMC.UI
{
	// Note: For instructions on enabling IIS6 or IIS7 classic mode, 
	// visit http://go.microsoft.com/?LinkId=9394801

	public class MvcApplication : System.Web.HttpApplication
	{
		public static void RegisterRoutes(RouteCollection routes)
		{
			// Requests for .axd handler resources skip MVC routing.
			routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

			// A URL with no controller or action goes to Home/Index, and id may be left out.
			routes.MapRoute(
				"Default",                                              // Route name
				"{controller}/{action}/{id}",                           // URL with parameters
				new { controller = "Home", action = "Index", id = UrlParameter.Optional }  // Parameter defaults
			);

		}

		protected void Application_Start()
		{
			Combres.WebExtensions.AddCombresRoute(RouteTable.Routes, "Combres Route");
			
			AreaRegistration.RegisterAllAreas();

			RegisterRoutes(RouteTable.Routes);


			ApplicationSettingsFactory.InitializeApplicationSettingsFactory(new WebConfigApplicationSettings());
			CacheFactory.InitializeCacheFactory(new HttpRuntimeCache());
			LoggingFactory.InitializeLogFactory(new Log4NetAdapter());

			Default.DebugMode = false;

			LoggingFactory.GetLogger().Info("Application Started");
		}
	}
}

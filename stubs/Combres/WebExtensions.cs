// Stand-in for the Combres library (resource combining and minifying), which no package registry
// serves. The program only registers Combres' route; this program defines no resource sets, so the
// route answers 404 for every set name it is asked for.
using System.Web;
using System.Web.Routing;

namespace Combres
{
    public static class WebExtensions
    {
        /// <summary>
        /// Adds the route under which Combres serves its resource sets: combres.axd/{name}/{version}.
        /// </summary>
        public static void AddCombresRoute(this RouteCollection routes, string name)
        {
            routes.Add(name, new Route("combres.axd/{name}/{*version}", new NotFoundHandler()));
        }

        private class NotFoundHandler : IRouteHandler, IHttpHandler
        {
            public bool IsReusable
            {
                get { return true; }
            }

            public IHttpHandler GetHttpHandler(RequestContext requestContext)
            {
                return this;
            }

            public void ProcessRequest(HttpContext context)
            {
                context.Response.StatusCode = 404;
            }
        }
    }
}

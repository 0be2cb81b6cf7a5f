/*
 * Gives every test its own temporary copy of Schema.sql and Seed.sql and points DataDirectory at
 * it. Tests then run controller actions through an MVC invoker over a Moq-built HttpContextBase.
 * Each Invoke call builds a new request, response and context but hands them the same FakeSession,
 * so a login in one call is seen by the later calls of that test. The SetupRequest and
 * SetupResponse hooks run on every call after the defaults. The capturing invoker returns the
 * action's result instead of executing it, so Text can read a ContentResult straight away.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Moq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MIDENIA.App.BMC.UI.Tests
{
    /// <summary>
    /// Each test gets a fresh database made from Schema.sql and Seed.sql, and drives controllers
    /// through MVC's action invoker (filters included) over a mocked HttpContextBase.
    /// </summary>
    public abstract class Harness
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so session values last for one test and
        /// carry over between its Invoke calls.
        /// </summary>
        protected readonly FakeSession Session = new FakeSession();

        /// <summary>
        /// Adds to the next requests' setup, e.g. posted files, the referrer or the query string.
        /// </summary>
        protected Action<Mock<HttpRequestBase>> SetupRequest = request => { };

        /// <summary>
        /// Adds to the next responses' setup, e.g. to capture what an action writes or redirects to.
        /// </summary>
        protected Action<Mock<HttpResponseBase>> SetupResponse = response => { };

        protected Harness()
        {
            string directory = Path.Combine(Path.GetTempPath(), "bmc-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            foreach (string script in new[] { "Schema.sql", "Seed.sql" })
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", script), Path.Combine(directory, script));
            }
            // DataDirectory is a single value for the whole AppDomain, so tests running at the
            // same time would share one database; the assembly attribute above makes them run one
            // at a time.
            AppDomain.CurrentDomain.SetData("DataDirectory", directory);
        }

        /// <summary>
        /// Runs an action as MVC does and answers the result it would execute.
        /// </summary>
        protected ActionResult Invoke(Controller controller, string action, string values = "", string method = "POST", bool ajax = false)
        {
            // Values come in query-string form, such as "UserName=admin&UserPwd=123456", and are
            // URL-decoded; an empty string gives an empty form.
            var form = HttpUtility.ParseQueryString(values);
            var headers = new NameValueCollection();
            if (ajax)
            {
                headers["X-Requested-With"] = "XMLHttpRequest";
            }
            var request = new Mock<HttpRequestBase>();
            // The indexer looks in the form first and then in the headers, so
            // Request["X-Requested-With"] finds the AJAX header when ajax is true.
            request.Setup(r => r[It.IsAny<string>()]).Returns((string key) => form[key] ?? headers[key]);
            request.SetupGet(r => r.Form).Returns(form);
            request.SetupGet(r => r.QueryString).Returns(new NameValueCollection());
            request.SetupGet(r => r.Headers).Returns(headers);
            request.SetupGet(r => r.HttpMethod).Returns(method);
            request.SetupGet(r => r.Url).Returns(new Uri("http://127.0.0.1/" + controller.GetType().Name.Replace("Controller", "") + "/" + action));
            request.SetupGet(r => r.AppRelativeCurrentExecutionFilePath).Returns("~/");
            request.SetupGet(r => r.Files).Returns(new Mock<HttpFileCollectionBase>().Object);
            request.SetupGet(r => r.Cookies).Returns(new HttpCookieCollection());
            // This runs after the defaults, so a hook that sets up the same member replaces them,
            // because Moq uses the latest matching setup.
            SetupRequest(request);
            var context = new Mock<HttpContextBase>();
            context.SetupGet(c => c.Request).Returns(request.Object);
            var response = new Mock<HttpResponseBase>();
            SetupResponse(response);
            context.SetupGet(c => c.Response).Returns(response.Object);
            context.SetupGet(c => c.Session).Returns(Session);
            context.SetupGet(c => c.Items).Returns(new Hashtable());
            var server = new Mock<HttpServerUtilityBase>();
            // Maps an app path into the temp folder after trimming any leading '~' and '/'; for
            // example, "~/Upload/a.png" becomes the temp path joined with "Upload/a.png".
            server.Setup(s => s.MapPath(It.IsAny<string>())).Returns((string path) => Path.Combine(Path.GetTempPath(), path.TrimStart('~', '/')));
            context.SetupGet(c => c.Server).Returns(server.Object);

            var routeData = new RouteData();
            routeData.Values["controller"] = controller.GetType().Name.Replace("Controller", "");
            routeData.Values["action"] = action;
            controller.ControllerContext = new ControllerContext(context.Object, routeData, controller);
            // Model binding reads only the posted form and parses it with the invariant culture,
            // so a value such as "-10.5" uses a dot for decimals.
            controller.ValueProvider = new NameValueCollectionValueProvider(form, System.Globalization.CultureInfo.InvariantCulture);
            controller.Url = new UrlHelper(new RequestContext(context.Object, routeData));
            var invoker = new CapturingInvoker();
            // InvokeAction returns false when no method matches both the action name and the
            // request's HTTP method, which fails the test with the action's name.
            Assert.True(invoker.InvokeAction(controller.ControllerContext, action), "no action " + action);
            return invoker.Result;
        }

        /// <summary>
        /// Sets a setting that Web.config gives the program (the settings are read anew on first use of the
        /// database and the logger, so call this after those).
        /// </summary>
        protected static void SetAppSetting(string key, string value)
        {
            NameValueCollection settings = System.Configuration.ConfigurationManager.AppSettings;
            // AppSettings is read-only; setting the non-public IsReadOnly flag through reflection
            // lets the value change in memory for the rest of the AppDomain, while the config file
            // stays as it is.
            typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(settings, false, null);
            settings[key] = value;
        }

        protected static int FreePort()
        {
            // Port 0 lets the system choose an unused loopback port, which is read back and
            // released before it is returned.
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        protected static string Text(ActionResult result)
        {
            return Assert.IsType<ContentResult>(result).Content;
        }

        private class CapturingInvoker : ControllerActionInvoker
        {
            /// <summary>
            /// Stays null if the invoker finishes without reaching the result step.
            /// </summary>
            public ActionResult Result;

            /// <summary>
            /// Records the result and returns as though it had run, so neither the result filters
            /// nor the result itself execute and nothing is written to the mocked response.
            /// </summary>
            protected override ResultExecutedContext InvokeActionResultWithFilters(ControllerContext controllerContext, IList<IResultFilter> filters, ActionResult actionResult)
            {
                Result = actionResult;
                return new ResultExecutedContext(controllerContext, actionResult, false, null);
            }
        }
    }

    /// <summary>
    /// Only the string indexer is overridden: a missing key reads as null instead of throwing, and
    /// the other session members keep the base class behaviour of throwing NotImplementedException.
    /// </summary>
    public class FakeSession : HttpSessionStateBase
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public override object this[string name]
        {
            get { object value; return _values.TryGetValue(name, out value) ? value : null; }
            set { _values[name] = value; }
        }
    }
}

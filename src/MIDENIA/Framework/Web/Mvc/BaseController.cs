using System.Web.Mvc;
using MIDENIA.Framework.Logging;

namespace MIDENIA.Framework.Web.Mvc
{
    /// <summary>
    /// 所有后台controller的基类
    /// </summary>
    public abstract class BaseController : Controller
    {
        public ILogger Logger
        {
            get { return LoggingFactory.GetLogger(); }
        }
    }
}

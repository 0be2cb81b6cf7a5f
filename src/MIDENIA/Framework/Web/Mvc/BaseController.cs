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

        /// <summary>
        /// 拆分页签条件，如"AppCode-C001,X1"拆为{"AppCode-C001","X1"}
        /// </summary>
        protected string[] ParseGroups(string groups)
        {
            return groups.Split(',');
        }

        /// <summary>
        /// 页签条件的值，如"AppCode-C001"的值为"C001"
        /// </summary>
        protected string GetGroupValue(string group)
        {
            int index = group.IndexOf('-');
            return index < 0 ? group : group.Substring(index + 1);
        }
    }
}

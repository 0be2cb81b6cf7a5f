/*
 * Base controller that gives subclasses the shared logger, plus helpers that split a
 * comma-separated group list and read a group's value.
 */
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
        /// 拆分页签分组，如"AppCode-C001,Tab-d1"拆为各个分组
        /// </summary>
        protected string[] ParseGroups(string groups)
        {
            // Null gives an empty array, and empty entries are dropped, so "a,,b" gives two
            // groups.
            return (groups ?? string.Empty).Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// 分组的值：名称"-"之后的部分，如"AppCode-C001"为"C001"
        /// </summary>
        protected string GetGroupValue(string group)
        {
            int index = (group ?? string.Empty).IndexOf('-');
            // Splits at the first hyphen only, so "A-B-C" gives "B-C"; without a hyphen the input
            // comes back unchanged, null included.
            return index < 0 ? group : group.Substring(index + 1);
        }
    }
}

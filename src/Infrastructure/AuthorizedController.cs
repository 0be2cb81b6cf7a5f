/*
 * Base class for controllers that need a signed-in user; it carries the AuthorizedFilter
 * attribute. Before each non-Ajax action it puts the session user into ViewData["user"]. When that
 * value is null, it loads the "admin" user into the session in debug mode, or otherwise issues a
 * redirect to the login page. It also offers helpers that read the session user and look up
 * channel (Opened) records through the market services.
 */
using MIDENIA.Framework.Web.Mvc;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using MIDENIA.MetaData.Security.Model;
using MIDENIA.Framework;
using MIDENIA.MetaData.Market.Model;
using MIDENIA.Service.Market.Services;
using MIDENIA.Service.Security.Services;

namespace MIDENIA.App.BMC.UI.Infrastructure
{
    /// <summary>
    /// 需验证controller
    /// </summary>
    [AuthorizedFilter]
    public abstract class AuthorizedController : BaseController
    {
        /// <summary>
        /// 获取当前登录用户
        /// </summary>
        /// <returns></returns>
        public User GetCurrentUser()
        {
            // Returns an empty User rather than null when the session has no "User" entry.
            User currUser = new User();
            if (Session["User"] != null)
            {
                currUser = Session["User"] as User;
            }
            return currUser;
        }

        /// <summary>
        /// Reads the channel code from the appCode request parameter; the overload below takes it
        /// as an argument instead.
        /// </summary>
        public Opened GetDrpShopByChannelCode()
        {
            string appCode = Request["appCode"];
            OpenedService service = new OpenedService();
            return service.GetOpenedByCode(appCode);
        }

        public Opened GetDrpShopByChannelCode(string channelCode)
        {
            OpenedService service = new OpenedService();
            return service.GetOpenedByCode(channelCode);
        }

        /// <summary>
        /// 判断当前操作controller是否需要验证，并更新视图用户登录状态
        /// </summary>
        /// <param name="filterContext"></param>
        protected override void OnActionExecuting(
            ActionExecutingContext filterContext)
        {
            // Ajax requests skip the ViewData set-up and go straight to the base handler.
            if (!Request.IsAjaxRequest())
            {
                ViewData["user"] = GetCurrentUser();
                if (ViewData["user"] == null)
                {
                    if (MIDENIA.Framework.Const.Default.DebugMode)
                    {
                        IUserService service = new UserService();
                        // In debug mode the "admin" account is stored in the session, so later
                        // calls to GetCurrentUser return it.
                        var user = service.Find(u => u.UserCode == "admin");
                        Session["User"] = user;
                        ViewData["user"] = GetCurrentUser();
                    }
                    else
                    {
                    	Redirect("/Login/Login");
                        return;
                    }
                }
            }
            // Reached by Ajax requests and whenever a user is present; the non-debug redirect
            // branch returns before this call.
            base.OnActionExecuting(filterContext);
        }

        /// <summary>
        /// 获取当前合作渠道
        /// </summary>
        /// <returns></returns>
        public List<Opened> GetOpenedList()
        {
            // Fetches the authorized channels for products from ShopService.
            IShopService service = new ShopService();
            return service.GetImpowerOpenedForProduct();
        }
    }
}

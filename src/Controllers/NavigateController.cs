/*
 * Serves the home page and builds navigation menus for a role within an app, as JSON strings for
 * the top bar and the left bar.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using MIDENIA.App.BMC.UI.Infrastructure;
using MIDENIA.Framework.Web.Mvc;

using MIDENIA.Service.Security.Services.Interfaces;
using Newtonsoft.Json;
using MIDENIA.MetaData.Security.Model;
using MIDENIA.Service.Security.Services;
using MIDENIA.Framework.MetaData.Messaging;

namespace MIDENIA.App.BMC.UI.Controllers
{
    public class NavigateController : AuthorizedController
    {
        
        /// <summary>
        /// One service instance is created with each controller instance and shared by both menu
        /// actions.
        /// </summary>
        private IRoleMenuService roleMenuService = new RoleMenuService();
        /// <summary>
        /// 请求首页
        /// </summary>
        /// <returns></returns>
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// 生成首页顶层导航栏菜单链接
        /// </summary>
        /// <param name="roleID"></param>
        /// <param name="appCode"></param>
        /// <returns></returns>
        [AcceptVerbs(HttpVerbs.Post)]
        public string GetParentMenuByRoleIDAndAppCode(int roleID, string appCode)
        {
            
            List<Menu> menus = roleMenuService.GetParentMenuByUserRoleAndAppCode(roleID, appCode);
            // Returns the top-level menus as a bare JSON array.
            return JsonConvert.SerializeObject(menus);
        }

        /// <summary>
        /// 生成不同角色的左边导航栏菜单
        /// </summary>
        /// <param name="roleID"></param>
        /// <param name="appCode"></param>
        /// <param name="parentID"></param>
        /// <returns></returns>
        [AcceptVerbs(HttpVerbs.Post)]
        public string GetLeftMenu(int roleID, string appCode, int parentID)
        {
            JsonResponse jsonResponse = new JsonResponse();
            List<Menu> menus = roleMenuService.GetLeftMenu(roleID, appCode, parentID);
            // The list is serialized into Content as a string first, and the wrapper is then
            // serialized by ToJson, so the client must parse Content again.
            jsonResponse.Content = JsonConvert.SerializeObject(menus);
            return jsonResponse.ToJson();
        }
    }
}

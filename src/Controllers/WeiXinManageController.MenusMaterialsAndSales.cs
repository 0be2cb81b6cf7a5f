/*
 * Serves the back-office pages and AJAX endpoints for a WeChat account. It covers menu editing
 * with sort-order reshuffling, pushing the menu to WeChat, turning functions on and off, managing
 * material, issuing awards and a sales summary. Each action builds its own service object per
 * request, and this part keeps no fields of its own. Most AJAX actions return short status strings
 * such as "0", "1" and "2", or JSON text. The paged list actions read "Where" and "Groups" from
 * the request and render partial views. The sales summary runs one pair of pre-filtered store and
 * order lists through three date windows and adds two 30-day chart series.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Text;
using MIDENIA.Framework.Web.Mvc;



using V5ESB.Utilities;
using MIDENIA.App.BMC.UI.Infrastructure;
using MIDENIA.Framework.MetaData.Messaging;
using MIDENIA.Portal.WeiXin.Services.Interfaces;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.Portal.WeiXin.Services;
using MIDENIA.MetaData.WeiXin.Report;


using ThoughtWorks.QRCode.Codec;
using Newtonsoft.Json.Linq;
using Combres;
using System.Web.UI;

using MIDENIA.Service.Product.Services;
using MIDENIA.Service.Order.Services;

namespace MIDENIA.App.BMC.UI.Controllers
{
    /// <summary>
    /// 微信管理
    /// </summary>
    public partial class WeiXinManageController : AuthorizedController
    {
        /// <summary>
        /// 根据菜单ID得到菜单
        /// </summary>
        /// <param name="menuID"></param>
        /// <returns></returns>
        public string GetMenuByID(int menuID)
        {
            // A fresh service instance per call; nothing is cached between requests.
            ICreateMenuService menuService = new CreateMenuService();
            Menu menu = menuService.GetMenuByID(menuID);
            // A missing menu yields an empty string rather than an error, so callers must treat ""
            // as not found.
            if (menu != null)
            {
                return menu.JsonSerializer();
            }
            //failed
            return string.Empty;
        }

        /// <summary>
        /// 编辑菜单
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="sortrder"></param>
        /// <returns></returns>
        public string EditMenu(string id, string name, string sortrder)
        {
            ICreateMenuService menuService = new CreateMenuService();
            // The id must be numeric and name an existing menu: Convert.ToInt32 throws on other
            // text, and the result is used without a null check.
            Menu menu = menuService.GetMenuByID(Convert.ToInt32(id));
            menu.Name = name;
            int soID = Convert.ToInt32(sortrder);

            // Because SortOrder is nullable, a stored null compares unequal to any soID, so a menu
            // with no order always goes through the reordering branch.
            if ((menu.SortOrder != soID) || menu.SortOrder == null)//修改了排序
            {
                // ParentID 0 and null both mark a top-level menu.
                if ((menu.ParentID == 0 || menu.ParentID == null))//父菜单
                {


                    // Top-level siblings are addressed by list index SortOrder - 1, so this branch
                    // relies on the list coming back ordered with orders running 1..n without
                    // gaps.
                    List<Menu> list = menuService.GetMenuFather();
                    // Moving up, e.g. from 4 to 2: the loop visits indexes 1 and 2, the menus at
                    // orders 2 and 3, and pushes them to 3 and 4, which frees slot 2.
                    if (soID < menu.SortOrder && menu.SortOrder != null)//如果 新的SortOrder(soID) 小于 数据库中现有的（menu.SortOrder）则需要重新编排其他菜单
                    {
                        for (int i = soID - 1; i < menu.SortOrder - 1; i++)
                        {
                            list[i].SortOrder = list[i].SortOrder + 1;
                            menuService.EditMenu(list[i]);
                        }
                    }
                    else//如果 新的SortOrder(soID) 大于 数据库中现有的（menu.SortOrder）
                    {
                        // Moving down, e.g. from 2 to 4: i runs 2..3, the menus at orders 3 and 4,
                        // which drop to 2 and 3. With a null stored order the start is soID, so
                        // nothing shifts.
                        for (int i = menu.SortOrder ?? soID; i < soID; i++)
                        {
                            list[i].SortOrder = list[i].SortOrder - 1;
                            menuService.EditMenu(list[i]);
                        }

                    }
                    // Set only after the siblings are saved; the menu itself is written at the
                    // final EditMenu call.
                    menu.SortOrder = soID;
                }
                else//子菜单
                {
                    // Children are looked up by order value rather than by index, so gaps in their
                    // numbering are tolerated.
                    List<Menu> list = menuService.GetChildMenuByID((int)menu.ParentID);
                    // Siblings are shifted only if another child already holds the target order;
                    // otherwise the menu simply takes the new number.
                    if (list.Find(m => m.SortOrder == soID) != null)
                    {
                        if (soID < menu.SortOrder && menu.SortOrder != null)//如果 新的SortOrder(soID) 小于 数据库中现有的（menu.SortOrder）则需要重新编排其他菜单
                        {
                            // The loop runs downward so a child just raised to i+1 is not found
                            // again. Example: moving from 5 to 2 visits i = 4, 3, 2, and each
                            // child found there goes up by one.
                            for (int i = (int)menu.SortOrder - 1; i >= soID; i--)
                            {
                                Menu m = list.Find(mm => mm.SortOrder == i);
                                if (m != null)
                                {
                                    m.SortOrder = m.SortOrder + 1;
                                    menuService.EditMenu(m);
                                }
                            }
                        }
                        else//如果 新的SortOrder(soID) 大于 数据库中现有的（menu.SortOrder）
                        {
                            // The loop runs upward for the same reason. Example: moving from 2 to
                            // 5 visits i = 3, 4, 5, and each child found drops by one. A null
                            // stored order starts at soID + 1 and shifts nothing.
                            for (int i = (menu.SortOrder ?? soID) + 1; i <= soID; i++)
                            {
                                Menu m = list.Find(mm => mm.SortOrder == i);
                                if (m != null)
                                {
                                    m.SortOrder = m.SortOrder - 1;
                                    menuService.EditMenu(m);
                                }
                            }
                        }
                    }
                    menu.SortOrder = soID;

                }
            }
            // Status strings for the caller: "0" means saved, and any other text is the failure
            // message.
            if (menuService.EditMenu(menu) > 0)
            {
                //success
                return "0";
            }
            //failed 
            return "编辑失败";
        }
        /// <summary>
        /// 删除菜单
        /// </summary>
        /// <param name="delIDsStr"></param>
        /// <returns></returns>
        public string DelMenu(string delIDsStr)
        {
            ICreateMenuService menuService = new CreateMenuService();

            // The input is a JSON array of menu ids, e.g. "[1,5]".
            List<int> idsList = delIDsStr.JsonDeserialize<List<int>>();
            //是否有包含子节点的菜单   么有则返回空，如果有则返回子节点
            List<int> hasChildMenuidsList = menuService.IsThisMenuHasChildMenu(idsList);
            // 0 means all deleted, 1 means a delete call affected no rows, and 2 means some menus
            // still had children and were kept.
            int hasAnyoneNoDeleted = 0;
            foreach (int i in idsList)
            {

                // The first pass deletes only ids the service did not report as having child
                // menus.
                if (hasChildMenuidsList == null || !hasChildMenuidsList.Contains(i))
                {
                    if (menuService.DelMenu(i) <= 0)
                    {
                        hasAnyoneNoDeleted = 1;
                    }
                }
            }

            {
                // Parents are checked again after the first pass, since their children may have
                // been deleted in that pass. Example: [1,5] where 5 is a child of 1 deletes 5
                // first, then 1 here, and returns "0".
                List<int> hasChildMenuidsList2 = menuService.IsThisMenuHasChildMenu(hasChildMenuidsList);
                if (hasChildMenuidsList2 != null && hasChildMenuidsList2.Count > 0)
                {
                    // Setting 2 here replaces a 1 from the first pass; a failed delete in the loop
                    // below sets 1 again.
                    hasAnyoneNoDeleted = 2;
                }
                foreach (int i in hasChildMenuidsList)
                {
                    if (hasChildMenuidsList2 == null || !hasChildMenuidsList2.Contains(i))
                    {
                        if (menuService.DelMenu(i) <= 0)
                        {
                            hasAnyoneNoDeleted = 1;
                        }
                    }
                }
                if (hasAnyoneNoDeleted == 0)
                {
                    return "0";
                }
                else if (hasAnyoneNoDeleted == 2)
                {
                    return "2";
                }
                else
                {
                    return "1";
                }
            }
        }
        /// <summary>
        /// 获得父级的菜单中最大的排序数字
        /// </summary>
        /// <returns></returns>
        public string GetParentMenuOrder()
        {
            // Returns the sort orders of the top-level menus joined by commas, e.g. "1,2,3", or ""
            // when there are none. A null order adds an empty item, e.g. "1,,3".
            ICreateMenuService menuService = new CreateMenuService();
            List<Menu> list = menuService.GetMenuFather();
            StringBuilder sb = new StringBuilder();
            foreach (Menu m in list)
            {
                sb.Append(m.SortOrder + ",");
            }
            return sb.ToString().TrimEnd(',');
        }
        /// <summary>
        /// 获得某父级的菜单中最大的排序数字 
        /// </summary>
        /// <param name="menuID"></param>
        /// <returns></returns>
        public string GetChildMenuByID(int menuID)
        {
            // Same comma-joined format as GetParentMenuOrder, but for the children of the given
            // menu.
            ICreateMenuService menuService = new CreateMenuService();
            List<Menu> list = menuService.GetChildMenuByID(menuID);
            StringBuilder sb = new StringBuilder();
            foreach (Menu m in list)
            {
                sb.Append(m.SortOrder + ",");
            }
            return sb.ToString().TrimEnd(',');
        }
        /// <summary>
        /// 修改微信公众号菜单
        /// </summary>
        /// <returns></returns>
        public string UpdateMenuToWeiXin()
        {
            ICreateMenuService menuService = new CreateMenuService();
            // Publishing the stored menu to WeChat is done entirely by the service, and its result
            // string is returned unchanged.
            return menuService.CreateMenu();
        }

        /// <summary>
        /// WeiXinFunctionList 的 View
        /// </summary>
        /// <returns></returns>
        public ActionResult WeiXinFunctionList()
        {
            return View();
        }

        /// <summary>
        ///   WeiXinFunctionList里的 WeiXinFunctionTable 的 View
        /// </summary>
        /// <returns></returns>
        public ActionResult WeiXinFunctionTable(int functionIdex)
        {
            // Page size is fixed at 15. Where and Groups come straight from the request, so the
            // client's filter strings reach the service as they are.
            int totalRecord;
            const int Pagesize = 15;
            string where = Request["Where"];
            string groups = Request["Groups"];
            IFunctionService functionService = new FunctionService();
            var vm = new PagedList<MIDENIA.MetaData.WeiXin.Model.Function>();
            vm.CurrentPageIndex = functionIdex;

            if (groups != null)
            {
                // The parsed result is discarded here. The "all" count uses the fixed group key
                // "q1" whatever group was requested.
                ParseGroups(groups);
                ViewData["all"] = functionService.GetFunctionCount(where, "q1");
            }
            vm.DataSource = functionService.GetFunctionList(where, groups, Pagesize, functionIdex, out totalRecord);
            vm.TotalRecords = totalRecord;
            // PagesNumber holds the number of rows on this page, not the number of pages.
            vm.PagesNumber = vm.DataSource.Count;
            return PartialView("WeiXinFunctionTable", vm);
        }
        /// <summary>
        /// 设置微信功能列表的开启或关闭
        /// </summary>
        /// <param name="funvtionIdStr">传入的JSON格式的功能Id</param>
        /// <param name="isEnabledOrDisabled">true为关闭 false为开启 </param>
        /// <returns></returns>
        public string SetEnabled(string funvtionIdStr, bool isEnabledOrDisabled)
        {
            try
            {
                // The ids arrive as a JSON array of strings. A parse or service failure is logged
                // and returned as an Error JSON with code "-1" instead of being thrown.
                ICreateMenuService menuService = new CreateMenuService();
                List<string> list = funvtionIdStr.JsonDeserialize<List<string>>();
                return (menuService.SetEnabled(list, isEnabledOrDisabled));

            }
            catch (Exception ex)
            {
                this.Logger.Error(ex.ToString());
                return new Error("-1", ex.Message).ToJson();

            }
        }


        /// <summary>
        /// 素材管理
        /// </summary>
        /// <returns></returns>
        public ActionResult MaterialManage()
        {
            // The view is seeded with a report holding one empty material item, serialized to JSON
            // for the page script.
            MaterialManageReport materialManageReport = new MaterialManageReport();
            MaterialManage materialManage = new MaterialManage();
            materialManageReport.materialManageList = new List<MaterialManage> { materialManage };
            ViewData["materialManage"] = materialManageReport.ToJson();
            return View();
        }


        /// <summary>
        /// 选择素材管理
        /// </summary>
        /// <returns></returns>
        public ActionResult SeleteMaterialManage()
        {
            return View();
        }
        /// <summary>
        /// 查询素材列表
        /// </summary>
        /// <param name="materialManageIndex"></param>
        /// <returns></returns>
        public ActionResult GetMaterialManage(int materialManageIndex)
        {
            int totalRecord;
            const int Pagesize = 15;
            string where = Request["Where"];
            string groups = Request["Groups"];
            IMaterialManageService materialManageService = new MaterialManageService();
            var vm = new PagedList<MIDENIA.MetaData.WeiXin.Model.MaterialManage>();
            vm.CurrentPageIndex = materialManageIndex;
            // Stays null unless a known group key is matched, in which case it overrides the
            // service's total.
            int? groupCount = null;
            if (groups != null)
            {
                var res = ParseGroups(groups);
                // The third element of the parsed groups selects the tab. d0 and d3 are counted in
                // memory by the helpers below; d1 and d2 are counted by the service using the
                // second element plus the key.
                switch (res[2])
                {
                    case "d0":
                        groupCount = MoreCount(materialManageService);
                        break;
                    case "d1":
                        groupCount = materialManageService.GetMaterialManageCount(where, string.Format("{0},d1", res[1]));
                        break;
                    case "d2":
                        groupCount = materialManageService.GetMaterialManageCount(where, string.Format("{0},d2", res[1]));
                        break;
                    case "d3":
                        groupCount = MoreImageCount(materialManageService);
                        break;

                }
                // The counts for all four tabs are filled in whatever tab is selected, so the page
                // can label every tab.
                ViewData["all"] = MoreCount(materialManageService);
                ViewData["text"] = materialManageService.GetMaterialManageCount(where, string.Format("{0},d1", res[1]));
                ViewData["OneImageText"] = materialManageService.GetMaterialManageCount(where, string.Format("{0},d2", res[1]));
                ViewData["MoreImageText"] = MoreImageCount(materialManageService);
            }
            vm.DataSource = materialManageService.GetMaterialManageFilter(where, groups, Pagesize, materialManageIndex, out totalRecord);
            // Example: on tab d3 with 4 counted rows, TotalRecords is 4 even if the filter query
            // reported more; an unknown key falls back to totalRecord.
            vm.TotalRecords = groupCount ?? totalRecord;
            vm.PagesNumber = vm.DataSource.Count;
            return this.PartialView("MaterialManageView", vm);
        }

        /// <summary>
        /// 得到多图文的数量
        /// </summary>
        /// <param name="materialManageService"></param>
        /// <returns></returns>
        public int MoreImageCount(IMaterialManageService materialManageService)
        {
            // Loads every material row and counts in memory those with MessageType 3 and SonId 0.
            // Example: rows (3,0), (3,7), (1,0) give 1.
            List<MaterialManage> list = materialManageService.Get().ToList();
            int i = 0;
            if (list != null)
            {
                foreach (var item in list)
                {
                    if (item != null)
                    {
                        if (item.MessageType == 3 && item.SonId == 0)
                        {
                            i++;
                        
                        }
                    }
                }
            }
            return i;
        }

        /// <summary>
        /// 得到所有数量
        /// </summary>
        /// <param name="materialManageService"></param>
        /// <returns></returns>
        public int MoreCount(IMaterialManageService materialManageService)
        {
            // Counts type-1 and type-2 rows plus type-3 rows with SonId 0; other types are
            // skipped. The checks exclude each other, so a row counts once. Example: types 1, 2,
            // (3,0), (3,7) give 3.
            List<MaterialManage> list = materialManageService.Get().ToList();
            int i = 0;
            if (list != null)
            {
                foreach (var item in list)
                {
                    if (item != null)
                    {
                        if (item.MessageType == 3 && item.SonId == 0)
                        {
                            i++;

                        }
                        if (item.MessageType == 1)
                        {
                            i++;

                        }
                        if (item.MessageType == 2)
                        {
                            i++;

                        }
                    }
                }
            }
            return i;
        }
        /// <summary>
        /// 查询单个素材列表
        /// </summary>
        /// <param name="materialManageIndex"></param>
        /// <returns></returns>
        public ActionResult GetSingleMaterialManage(int materialManageIndex)
        {
            int totalRecord;
            const int Pagesize = 15;
            string groups = Request["Groups"];
            // The parsed result is discarded. No where clause is applied, only the raw Groups
            // string.
            ParseGroups(groups);
            IMaterialManageService materialManageService = new MaterialManageService();
            var vm = new PagedList<MIDENIA.MetaData.WeiXin.Model.MaterialManage>();
            vm.CurrentPageIndex = materialManageIndex;
            vm.DataSource = materialManageService.GetSingleMaterialManageFilter("", groups, Pagesize, materialManageIndex, out totalRecord);
            vm.TotalRecords = totalRecord;
            vm.PagesNumber = vm.DataSource.Count;
            return this.PartialView("MaterialManageLayerView", vm);
        }


        /// <summary>
        /// 添加素材管理页面
        /// </summary>
        /// <returns></returns>
        public ActionResult AddMaterialManages(string refresh)
        {
            // The refresh flag is passed through to the view untouched.
            ViewData["refresh"] = refresh;
            MaterialManageReport materialManageReport = new MaterialManageReport();
            MaterialManage materialManage = new MaterialManage();
            materialManageReport.materialManageList = new List<MaterialManage> { materialManage };
            ViewData["materialManage"] = materialManageReport.ToJson();
            return View();
        }

        /// <summary>
        /// 修改素材管理页面
        /// </summary>
        /// <returns></returns>
        public ActionResult UpdateMaterialManages(int Id,string refresh)
        {
            ViewData["refresh"] = refresh;
            MaterialManageReport materialManageReport = new MaterialManageReport();
            IMaterialManageService materialManageService = new MaterialManageService();
            // The empty report built above is replaced by the stored material with this Id.
            materialManageReport = materialManageService.GetMaterialList(Id);
            foreach (var item in materialManageReport.materialManageList)
            {
                if (!string.IsNullOrEmpty(item.Text))
                {
                    // Single quotes first become double quotes, then every double quote is
                    // escaped. Example: a'b"c becomes a"b"c, then a\"b\"c.
                    if (item.Text.Contains("\"") || item.Text.Contains("'"))
                    {
                        item.Text = item.Text.Replace("'", "\"");
                        item.Text = item.Text.Replace("\"", "\\\"");
                    }
                }

                if (!string.IsNullOrEmpty(item.Abstract))
                {
                    if (item.Abstract.Contains("\"") || item.Abstract.Contains("'"))
                    {
                        // The same two replacements as for Text, applied to the abstract.
                        item.Abstract = item.Abstract.Replace("'", "\"").Replace("\"", "\\\"");
                    }
                }
            }
            ViewData["materialManage"] = materialManageReport.ToJson();
            return View();
        }




        /// <summary>
        /// 添加素材
        /// </summary>
        /// <returns></returns>
        public ActionResult AddMaterial()
        {
            MaterialManageReport materialManageReport = new MaterialManageReport();
            MaterialManage materialManage = new MaterialManage();
            materialManageReport.materialManageList = new List<MaterialManage> { materialManage };
            ViewData["materialManage"] = materialManageReport.ToJson();
            return View();
        }

        /// <summary>
        ///  添加素材  写法修改为支持 IE8
        /// </summary>
        /// <param name="materialManage"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        [ValidateInput(false)]
        public ActionResult AddMaterialManage(string materialManage, string type)
        {
            // ValidateInput(false) lets HTML markup in the JSON through MVC request validation;
            // the service's result string is returned as plain content.
            MaterialManageReport materialManageReport = materialManage.JsonDeserialize<MaterialManageReport>();
            IMaterialManageService materialManageService = new MaterialManageService();
            return Content(materialManageService.AddMaterialManage(materialManageReport, type));
        }

        /// <summary>
        /// 编辑素材
        /// </summary>
        /// <param name="materialManage"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        [ValidateInput(false)]
        public ActionResult EditMaterialManage(string materialManage, string type)
        {
            string str = "";
            // Types "1" and "2" carry a single material object and "3" carries a whole report; any
            // other type returns empty content without calling the service.
            if (type == "2" || type == "1")
            {
                MaterialManage materialManageReport = materialManage.JsonDeserialize<MaterialManage>();
                IMaterialManageService materialManageService = new MaterialManageService();
                str = materialManageService.EditMaterialManage(materialManageReport, type);
            }
            else if (type == "3")
            {
                MaterialManageReport materialManageReport = materialManage.JsonDeserialize<MaterialManageReport>();
                IMaterialManageService materialManageService = new MaterialManageService();
                str = materialManageService.EditMaterialManage(materialManageReport, type);

            }

            return Content(str);
        }


        /// <summary>
        /// 批量删除微信素材
        /// </summary>
        /// <param name="srt"></param>
        /// <returns></returns>
        public string AllDelectMaterial(string srt)
        {

            IMaterialManageService materialManageService = new MaterialManageService();
            // The ids arrive as a JSON array of strings and are passed to the service as strings.
            List<string> IdsList = srt.JsonDeserialize<List<string>>();

            return materialManageService.SetDeteleMaterialManage(IdsList);
        }
        /// <summary>
        /// 单个删除文章
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string DelectMaterial(string id)
        {
            // A non-numeric id makes Convert.ToInt32 throw before the service is called.
            int i = Convert.ToInt32(id);
            IMaterialManageService materialManageService = new MaterialManageService();

            return materialManageService.DelectMaterial(i);
        }


        /// <summary>
        /// 获取视图赋值
        /// </summary>
        /// <returns></returns>
        public ActionResult GetViews(string id)
        {
            IMaterialManageService materialManageService = new MaterialManageService();
            int i = Convert.ToInt32(id);
            MaterialManageReport materialManageReport = materialManageService.GetMaterialList(i);
            // MVC's Json without JsonRequestBehavior.AllowGet refuses GET requests, so this
            // endpoint answers only POST.
            return Json(materialManageReport.materialManageList);
        }

        #region 微信帮助页面
        /// <summary>
        ///查看帮助页面1
        /// </summary>
        /// <returns></returns>
        public ActionResult WeiXinHelp01()
        {
            return View();
        }

        /// <summary>
        /// 查看帮助页面2
        /// </summary>
        /// <returns></returns>
        public ActionResult WeiXinHelp02()
        {
            return View();
        }
        #endregion

        #region 奖品发放
        /// <summary>
        /// 奖品发放
        /// </summary>
        /// <param name="CustomerID"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        public ActionResult UpdateAward(int CustomerID, int ID)
        {
            IAwardRecordService awardRecordService = new AwardRecordService();

            // The service result is logged at debug level and returned as plain content.
            string str = awardRecordService.UpdateAward(CustomerID, ID);
            this.Logger.Debug("是否成功---->>" + str);
            return Content(str);
        }
        #endregion

		/// <summary>
        /// 销售排行榜
        /// </summary>
        /// <returns></returns>
		public ViewResult salesRank()
        {
 
            return View();
        }

        /// <summary>
        /// 微信销售概况信息
        /// </summary>
        /// <returns></returns>
        public ActionResult SalesSummary()
        {
            // Stores with code PLATFORM or C001 are excluded, and orders with source C001 are
            // dropped; only orders with PaymentStatusID 2 are kept.
            List<SalesSummaryReport> SalesSummaryReportList = new List<SalesSummaryReport>();
            var openedService = new MIDENIA.Service.Market.Services.OpenedService();
            var orderService = new MIDENIA.Service.Order.Services.OrderService();
            var openeds = openedService.Filter(x => x.Code != "PLATFORM" && x.Code != "C001").ToList();
            //将下单未付款排除
            var orders = orderService.Filter(x => x.Source != "C001" && x.PaymentStatusID == 2).ToList();

            //从 订单表 统计数据
            var startDate = DateTime.Now.Date;
            // The first window runs from today's midnight to now.
            var endDate = DateTime.Now;
            SalesSummaryReport salesSummaryReport = GetSalesSummaryReport(startDate, endDate, openeds, orders);
            SalesSummaryReportList.Add(salesSummaryReport);
            // Yesterday's midnight to today's midnight; the list order gives the view today,
            // yesterday, then the last 30 days.
            startDate = DateTime.Now.AddDays(-1).Date;
            endDate = DateTime.Now.Date;
            salesSummaryReport = GetSalesSummaryReport(startDate, endDate, openeds, orders);
            SalesSummaryReportList.Add(salesSummaryReport);
            // The third window runs from midnight 30 days ago to now, so it includes today.
            startDate = DateTime.Now.AddDays(-30).Date;
            endDate = DateTime.Now;
            salesSummaryReport = GetSalesSummaryReport(startDate, endDate, openeds, orders);
            SalesSummaryReportList.Add(salesSummaryReport);


            ViewData["SalesSummaryReportList"] = SalesSummaryReportList;

            // The daily amounts stop at today's midnight, unlike the summary windows. The dates
            // become quoted chart labels such as 'd1','d2', and the amounts use two decimals, e.g.
            // 12.50.
            List<MIDENIA.MetaData.Order.Report.OrderAmountByDay> saleAmount = orderService.GetOrderAmountByDay(DateTime.Now.AddDays(-30).Date, DateTime.Now.Date);
            StringBuilder xAxis = new StringBuilder();
            StringBuilder amountData = new StringBuilder();
            foreach (var item in saleAmount)
            {
                xAxis.Append("'" + item.rowCreatedDate + "'");
                xAxis.Append(',');
                amountData.Append(item.Amount.ToString("0.00"));
                amountData.Append(',');
            }
            ViewData["xAxis"] = xAxis.ToString().TrimEnd(',');
            ViewData["amountData"] = amountData.ToString().TrimEnd(',');

            // Product counts per day over the same range, joined with commas for the chart.
            List<MIDENIA.MetaData.Order.Report.OrderProductCountByDay> resultList = orderService.GetOrderProductCountByDay(DateTime.Now.AddDays(-30).Date, DateTime.Now.Date);
            StringBuilder productCoutStr = new StringBuilder();
            foreach (var item in resultList)
            {
                productCoutStr.Append(item.ProductCount);
                productCoutStr.Append(',');
            }
            ViewData["productCountData"] = productCoutStr.ToString().TrimEnd(',');
            return View();
        }
    }
}

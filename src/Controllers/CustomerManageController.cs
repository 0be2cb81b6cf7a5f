/*
 * Backs the customer management pages of the admin UI: view actions return page shells, paged
 * actions return partial views of member, distributor, withdrawal, order and sales lists, and
 * string actions return JSON or plain text for script calls. Member list actions read Where and
 * Groups from the request, optionally put count figures into ViewData, and fill the controller's
 * shared _pagedList with one page from the customer service, using CurrentPageSize as the page
 * size. Most write actions take a JSON array of id strings, deserialize it with AppHelper and hand
 * the list to a service that resets passwords, freezes, audits or updates records. Withdrawal
 * approval first narrows the ids to records still under review, then stamps each with the current
 * admin before sending it on. Some services are held in fields and others are created inline per
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using MIDENIA.App.BMC.UI.Infrastructure;
using MIDENIA.Framework.MetaData.Messaging;
using MIDENIA.Framework.Web.Mvc;
using MIDENIA.MetaData.Custom;
using MIDENIA.MetaData.Custom.Filter;
using MIDENIA.MetaData.Customer.Enum;
using MIDENIA.MetaData.Customer.Model;
using MIDENIA.MetaData.Customer.View;
using MIDENIA.MetaData.Order.View;
using MIDENIA.MetaData.Security.Model;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.Portal.WeiXin.Services;
using MIDENIA.Service.Customer.Services;
using MIDENIA.Service.Customer.Services.Interfaces;
using MIDENIA.Service.Market.Services;
using MIDENIA.Service.Order.Const;
using MIDENIA.Service.Order.Services;
using MIDENIA.Service.Order.Services.Interfaces;
using MIDENIA.Service.Security.Services;
using MIDENIA.Service.WS;
using V5ESB.Utilities;

namespace MIDENIA.App.BMC.UI.Controllers
{
    /// <summary>
    /// 客户管理
    /// </summary>
    public class CustomerManageController : AuthorizedController
    {
        #region 获取会员列表
         // 会员服务
        readonly MIDENIA.Service.Customer.Services.Interfaces.ICustomerService _customerService = new MIDENIA.Service.Customer.Services.CustomerService();

        // 会员服务
        readonly MIDENIA.Service.Order.Services.Interfaces.IOrderService _OrderService = new MIDENIA.Service.Order.Services.OrderService();
       
        // 会员资金流水服务
        readonly MIDENIA.Service.Customer.Services.Interfaces.ICustomerCashFlowService _CustomerCashFlowService = new MIDENIA.Service.Security.Services.CustomerCashFlowService();
       
        // 分销商查询服务
        readonly MIDENIA.Service.Customer.Services.Interfaces.ICustomerDistributionReportService _DistributionReportService = new MIDENIA.Service.Security.Services.CustomerDistributionReportService();
        
        
        //会员模型
        readonly PagedList<CustomerReport> _pagedList = new PagedList<CustomerReport>();

        //当前页面显示数量
        public int CurrentPageSize = 15;

        /// <summary>
        /// 客户列表
        /// </summary>
        /// <returns></returns>
        public ActionResult CustomerList()
        {
            // Both values fall back to an empty string when the request lacks them, and every '#'
            // is stripped from menuCode, so "#cust" reaches the view as "cust".
            ViewData["appCode"] = Request["appCode"] ?? string.Empty;
            var menuCode = Request["menuCode"] ?? string.Empty;
            ViewData["menuCode"] = menuCode.Replace("#", string.Empty);
            return View();
        }

        /// <summary>
        /// 提现管理
        /// </summary>
        /// <returns></returns>
        public ActionResult WithdrawalList()
        {
            return View();
        }


        /// <summary>
        /// 分销会员消费管理
        /// </summary>
        /// <returns></returns>

        public ActionResult ShowDistributorsList()
        {
            return View();
        }

        /// <summary>
        /// 打开shop的会员信息
        /// </summary>
        /// <returns></returns>
        public ActionResult Membership()
        {
            // Convert.ToInt32 turns a missing ID (null) into 0 but throws on non-numeric text;
            // ViewData["ID"] then receives the customer record found by GetCustomer, not the
            // number itself.
            int id = Convert.ToInt32(Request["ID"]);
            //通过ID查找客户信息
            ViewData["ID"] = GetCustomer(id);
            return View();
        }

        /// <summary>
        /// Membership方法中JS要调用 获取访问的客户
        /// </summary>
        /// <param name="id">用户id</param>
        /// <returns></returns>
        public string GetMembership(string id)
        {
            // A null or empty id leaves customerID at 0, which is passed to GetCustomer like any
            // other id.
            int customerID = 0;
            if (!string.IsNullOrEmpty(id))
            {
                customerID = Convert.ToInt32(id);
            }
            //通过用户ID 获取回购频率
            CustomerReport customer = GetCustomer(customerID);
            int ConsumptionFrequency = 0;
            if (customer != null && customer.ConsumeTimes != 0)
            {
                DateTime now = DateTime.Now;
                DateTime regDate = customer.RegDate;
                // Counts calendar months between registration and now, ignoring days: registered
                // in month 3 of one year and now in month 1 of the next gives (Y+1)*12+1 −
                // (Y*12+3) = 10.
                int months = (now.Year * 12 + now.Month) - (regDate.Year * 12 + regDate.Month);
                // Integer division truncates, so 25 purchases over 10 months yields 2; Math.Max
                // treats a same-month registration (0 months) as one month so there is no division
                // by zero. Customers with no purchases skip this block and keep 0.
                ConsumptionFrequency = customer.ConsumeTimes / Math.Max(months, 1);
            }
            // A missing customer is answered with an empty JSON object rather than null, so the
            // calling script can always parse the reply.
            if (customer != null)
            {
                customer.ConsumptionFrequency = ConsumptionFrequency;
                return AppHelper.JsonSerializer(customer);
            }
            else
                return "{}";
        }

        /// <summary>
        /// Returns the default view with no data.
        /// </summary>
        public ActionResult demo()
        {
            return View();
        }

        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="currentPageIndex"></param>
        /// <returns></returns>
        /// 所有分页都调用了通用查询的方法
        public ActionResult PageSelected(int currentPageIndex)
        {
            //第一个接收数据列表的参数
            int totalRecords;
            //通用查询Where条件
            var where = Request["Where"];
            //通用查询Groups条件
            var groups = Request["Groups"];
            // The page index is stored on the shared _pagedList before anything else, so the
            // partial view gets it even when the group counts are skipped.
            _pagedList.CurrentPageIndex = currentPageIndex;
            // Counts are only computed when a Groups value is posted; without it the view gets the
            // rows but no "dj" or "zc" entries. The parsed array is read at indexes 0 and 2, so it
            // needs at least three elements or an IndexOutOfRangeException is thrown.
            if (groups!=null)
            {
                //地区
                string[] group = ParseGroups(groups);
                //统计来自平台和微店的会员:appCode为空时是平台；appCode不为空时是微店
                var areaView = GetGroupValue(group[2]);
                // The "QuanBu" count is added only when the area value equals SysConst.PLATFORM;
                // the two counts below run either way, each passing the area value and group[0]
                // inside a comma-joined selector string.
                if (areaView == SysConst.PLATFORM)
                {
                    ViewData["QuanBu"] = _customerService.GetCustomerCount(where,string.Format("AppCode-{0},q1",areaView));
                }
                //统计等级:=null(会员),level==0(微店等级) 
                ViewData["dj"] = _customerService.GetCustomerCount(where, string.Format("AppCode-{0},{1},d1", areaView, group[0]));
                //统计注册:CouponStatus<3(微店等级) 
                ViewData["zc"] = _customerService.GetCustomerCount(where, string.Format("AppCode-{0},{1},d3", areaView, group[0]));
               
            }
           
            // totalRecords receives the full match count from the service while DataSource holds
            // only this page, so PagesNumber ends up as the number of rows on the current page.
            _pagedList.DataSource = _customerService.GetCustomerPageList(where, groups, CurrentPageSize, currentPageIndex, out totalRecords);
            _pagedList.TotalRecords = totalRecords;
            _pagedList.PagesNumber = _pagedList.DataSource.Count;
            return PartialView("CustomerView", _pagedList);
        }

        /// <summary>
        /// 直销会员分页
        /// </summary>
        /// <param name="currentPageIndex"></param>
        /// <returns></returns>
        public ActionResult GetCustomerStraight(int currentPageIndex)
        {
            //第一个接收数据列表的参数
            int totalRecords;
           
            //通用查询Where条件
            var where = Request["Where"];
            //通用查询Groups条件
            var groups = Request["Groups"];
            _pagedList.CurrentPageIndex = currentPageIndex;
            if (groups != null)
            {
                //地区
                string[] group = ParseGroups(groups);
                //统计来自平台和微店的会员:appCode为空时是平台；appCode不为空时是微店
                var areaView = GetGroupValue(group[2]);
                // Opposite test to PageSelected: the "ZhiXiao" count is only added when the area
                // value differs from SysConst.PLATFORM.
                if (areaView!=SysConst.PLATFORM)
                {
                    ViewData["ZhiXiao"] = _customerService.GetCustomerCount(where, string.Format("AppCode-{0},q2", areaView));
                }
                //统计等级:=null(会员),level==0(微店等级) 
                ViewData["dj"] = _customerService.GetCustomerCount(where, string.Format("AppCode-{0},{1},d1", areaView, group[0]));
                //统计注册:CouponStatus<3(微店等级) 
                ViewData["zc"] = _customerService.GetCustomerCount(where, string.Format("AppCode-{0},{1},d3", areaView, group[0]));
            }
          
            // Same paging contract as PageSelected, but the rows come from the straight-member
            // query and render through CustomerStraightView.
            _pagedList.DataSource = _customerService.GetCustomerStraightPageIndexPageList(where, groups, CurrentPageSize, currentPageIndex, out totalRecords);
            _pagedList.TotalRecords = totalRecords;
            _pagedList.PagesNumber = _pagedList.DataSource.Count;
            return PartialView("CustomerStraightView", _pagedList);

        }

        /// <summary>
        /// 分销会员分页
        /// </summary>
        /// <param name="currentPageIndex"></param>
        /// <returns></returns>
        public ActionResult GetSubunderwriting(int currentPageIndex)
        {
            //第一个接收数据列表的参数
            int totalRecords;
            //通用查询Where条件
            var where = Request["Where"];
            //通用查询Groups条件
            var groups = Request["Groups"];
            _pagedList.CurrentPageIndex = currentPageIndex;
            if (groups != null)
            {
                //地区
                string[] group = ParseGroups(groups);
                //统计来自平台和微店的会员:appCode为空时是平台；appCode不为空时是微店
                var areaView = GetGroupValue(group[2]);
                // As in PageSelected, the "FenXiao" count is only added for the platform area
                // value.
                if (areaView == SysConst.PLATFORM)
                {
                    ViewData["FenXiao"] = _customerService.GetCustomerCount(where, string.Format("AppCode-{0},q3", areaView));
                }
                //统计等级:=null(会员),level==0(微店等级) 
                ViewData["dj"] = _customerService.GetCustomerCount(where, string.Format("AppCode-{0},{1},d1", areaView, group[0]));
                //统计注册:CouponStatus<3(微店等级) 
                ViewData["zc"] = _customerService.GetCustomerCount(where, string.Format("AppCode-{0},{1},d3", areaView, group[0]));
            }
            // Same paging contract again, with rows from the subunderwriting query rendered
            // through CustomerSubunderwritingView.
            _pagedList.DataSource = _customerService.GetCustomerSubunderwritingPageList(where, groups, CurrentPageSize, currentPageIndex, out totalRecords);
            _pagedList.TotalRecords = totalRecords;
            _pagedList.PagesNumber = _pagedList.DataSource.Count;
            return PartialView("CustomerSubunderwritingView", _pagedList);
        }

        /// <summary>
        /// 批量重置客户密码
        /// </summary>
        /// <returns></returns>
        public string ReSetPassword(string srt)
        {
            // srt is a JSON array of customer id strings; any failure in parsing or in the service
            // is logged in full and turned into an Error with code "-1" and the exception message,
            // so the caller gets JSON instead of an error page.
            try
            {
                var list = AppHelper.JsonDeserialize<List<string>>(srt);
                MIDENIA.Service.Customer.Services.CustomerService service = new MIDENIA.Service.Customer.Services.CustomerService();
                service.ReSetPassword(list);
                return Error.Empty.ToJson();

            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                return new Error("-1", ex.Message).ToJson();
            }

        }

        /// <summary>
        /// 客户解冻、冻结
        /// </summary>
        /// <param name="srt"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public string GetFreezeNumberOrSolveFreeze(string srt, int  status)
        {
            // Same input and error handling as ReSetPassword, but on success the string returned
            // by the service's freeze or unfreeze call is passed back as is, and status is
            // forwarded without checks.
            try
            {
                var list = AppHelper.JsonDeserialize<List<string>>(srt);
                MIDENIA.Service.Customer.Services.CustomerService service = new MIDENIA.Service.Customer.Services.CustomerService();
                return service.GetFreezeNumberOrSolveFreeze(list, status);

            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                return new Error("-1", ex.Message).ToJson();

            }

        }

        //通过ID查询客户详细信息
        public CustomerReport GetCustomer(int id)
        {


            // No null check here: whatever GetCustomerReportID returns for an unknown id reaches
            // Membership and GetMembership unchanged.
            return _customerService.GetCustomerReportID(id);
        }

        /// <summary>
        /// 审核客户分销身份
        /// </summary>
        /// <param name="srt"></param>
        /// <returns></returns>
        public string SetExamine(string srt)
        {
            try
            {
                // Same pattern as ReSetPassword; the id list goes to
                // CustomerByProductLineService.SetExamine and success is answered with Error.Empty
                // serialized.
                var list = AppHelper.JsonDeserialize<List<string>>(srt);
                CustomerByProductLineService service = new CustomerByProductLineService();
                service.SetExamine(list);
                return Error.Empty.ToJson();

            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                return new Error("-1", ex.Message).ToJson();

            }

        }

        /// <summary>
        /// 拒绝客户的分销身份
        /// </summary>
        /// <param name="srt"></param>
        /// <returns></returns>
        public string SetReject(string srt)
        {
            try
            {
                // Mirror of SetExamine, calling SetReject on the same service.
                var list = AppHelper.JsonDeserialize<List<string>>(srt);
                CustomerByProductLineService service = new CustomerByProductLineService();
                service.SetReject(list);
                return Error.Empty.ToJson();

            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                return new Error("-1", ex.Message).ToJson();

            }

        }

        /// <summary>
        /// 分销商审核首页
        /// </summary>
        /// <returns></returns>
        public ActionResult DistributorsList()
        {
            return View();
        }

        /// <summary>
        /// 分销商加载数据
        /// </summary>
        /// <returns></returns>
        public ActionResult GetDistributorsList(int pageIndex, int pageSize, string searchName)
        {
            //第一个接收数据列表的参数

            PagedList<CustomerDistributionReport> results = new PagedList<CustomerDistributionReport>();
            results.CurrentPageIndex = pageIndex;

            // Asks for distributors with AuditStatus 0 and the fixed Type 7; pageIndex and
            // pageSize go straight into the filter, so paging is done by the report service.
            CustomerDistributionFilter filter = new CustomerDistributionFilter
            {
                PageNum = pageIndex,
                PageSize = pageSize,
                Type = 7,
                SearchName = searchName,//搜索名称
                AuditStatus = 0//审核状态（0.已审核，1待审核，2已拒绝）
            };
            CustomerDistributionReportResponse response = _DistributionReportService.SearchCustomerDistribution(filter);
            // A null response or any non-success code renders an empty list that carries only the
            // page index, and ViewData["QianBu"] stays unset.
            if (response == null || response.ErrorCode != (int)Status.Success)
            {
                return PartialView("DistributorsView", results);
            }
            results.DataSource = response.Entities;
            results.TotalRecords = response.RowsCount;
            results.PagesNumber = response.Entities.Count;
            // ViewData["QianBu"] holds the full row count, the same value as TotalRecords.
            ViewData["QianBu"] = response.RowsCount;
            return PartialView("DistributorsView", results);
        }

        /// <summary>
        /// 加载待审核数据
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public ActionResult GetDistributorsPenList(int pageIndex, int pageSize, string searchName,int auditStat)
        {
            //第一个接收数据列表的参数

            PagedList<CustomerDistributionReport> results = new PagedList<CustomerDistributionReport>();
            results.CurrentPageIndex = pageIndex;

            // Same query as GetDistributorsList except for AuditStatus 1.
            CustomerDistributionFilter filter = new CustomerDistributionFilter
            {
                PageNum = pageIndex,
                PageSize = pageSize,
                Type = 7,
                SearchName = searchName,//搜索名称
                AuditStatus = 1//审核状态（0.已审核，1待审核，2已拒绝）
            };
            CustomerDistributionReportResponse response = _DistributionReportService.SearchCustomerDistribution(filter);
            if (response == null || response.ErrorCode != (int)Status.Success)
            {
                // The failure path renders DistributorsView, while the success path below renders
                // PendingAudit.
                return PartialView("DistributorsView", results);
            }

            // Rows are only handed to the view when auditStat is non-zero; with 0 the view still
            // gets TotalRecords, PagesNumber and "QianBu" from the response, but no DataSource.
            if (auditStat != 0)
            {
                results.DataSource = response.Entities;
            }

            results.TotalRecords = response.RowsCount;
            results.PagesNumber = response.Entities.Count;
            ViewData["QianBu"] = response.RowsCount;
            return PartialView("PendingAudit", results);
        }

        /// <summary>
        /// 冻结或解冻
        /// </summary>
        /// <param name="srt"></param>
        /// <returns></returns>
        public ActionResult isFrozenOrNormal(string srt,int isFrozenOrNormal)
        {
            // There is no try/catch here, so a malformed srt or a service exception propagates out
            // of the action; the service's string result goes back as plain content.
            var list = AppHelper.JsonDeserialize<List<string>>(srt);
            var content = _customerService.IsFrozenOrNormal(list,isFrozenOrNormal);
            return Content(content);
        }

        /// <summary>
        /// 提现管理首页
        /// </summary>
        /// <param name="CurrentPageIndex"></param>
        /// <param name="PageSize"></param>
        /// <param name="searchName"></param>
        /// <returns></returns>
        public ActionResult GetWithdrawalList(int CurrentPageIndex, int PageSize, string searchName)
        {
            //第一个接收数据列表的参数

            PagedList<CustomerCashFlow> results = new PagedList<CustomerCashFlow>();

           
            //第一个接收数据列表的参数
            int totalRecords;
            //通用查询Where条件
            string where = searchName;
            //通用查询Groups条件
            var groups = Request["groups"];
            results.CurrentPageIndex = CurrentPageIndex;
            // searchName serves as the where argument, the page size comes from the caller rather
            // than CurrentPageSize, and groups is read from the lower-case "groups" key.
            results.DataSource = _customerService.GetCustomerWithdrawalList(where, groups, PageSize, CurrentPageIndex, out totalRecords);
            results.TotalRecords = totalRecords;
            results.PagesNumber = results.DataSource.Count;

            return PartialView("WithdrawalView", results);
        }

        /// <summary>
        /// 提现申请处理
        /// </summary>
        /// <returns></returns>
        public ActionResult ModifyCashFlowsStatus(string Srt,string isNoOrYes)
        {
            // Any isNoOrYes other than exactly "yes" or "no" (case-sensitive) leaves the status at
            // UnderReview, so the records are written back with the status they already have.
            int status = (int) CustomerCashFlowOperateStatus.UnderReview;//默认 申请
            if (isNoOrYes== "yes")
            {
                status = (int) CustomerCashFlowOperateStatus.WithdrawSuccess;//成功
            }
            else if (isNoOrYes== "no")
            {
                status = (int) CustomerCashFlowOperateStatus.WithdrawFail;// 失败
            }

            CustomerCashFlow model = new CustomerCashFlow();

            CustomerCashFlowResponse response= new CustomerCashFlowResponse();

            //转集合
            var list = AppHelper.JsonDeserialize<List<string>>(Srt);

            // Only records still UnderReview survive GetCashFlowsList, so when every id was
            // already processed the list is empty and the caller gets "repeat", which stops the
            // same application being handled twice.
            IList<CustomerCashFlow> pendingCashFlows = GetCashFlowsList(list);
            if (pendingCashFlows.Count <= 0)
            {
                //重复记录
                return Content("repeat");
            }
            // The login check runs after the duplicate check, so a logged-out user sending
            // already-processed ids sees "repeat" rather than the login message.
            var userInfo = this.GetCurrentUser();
            if (userInfo == null)
            {
                return Content("用户没有登录，请先登录");
            }
            foreach (var item in pendingCashFlows)
            {
                // Each pending record gets the new status plus the current admin's ID and
                // UserCode, then goes to the web-service client one record at a time.
                item.Status = status;

                item.AdminID = userInfo.ID;
                item.AdminName = userInfo.UserCode;
                WSCustomerService service = new WSCustomerService();

                //修改集合中每一项，保留第一个失败的结果
                CustomerCashFlowResponse itemResponse = service.ChangeCashFlows(item);
                if (response != null && response.ErrorCode == (int) Status.Success)
                {
                    response = itemResponse;
                }
            }

            // A null response yields the fixed failure text, a non-success response yields its
            // ErrorMessage, and anything else yields "OK".
            if (response == null || response.ErrorCode != (int) Status.Success)
            {
                return Content(response == null ? "处理失败" : response.ErrorMessage);
            }
            return Content("OK");
        }

        /// <summary>
        /// 判断是否重复操作
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public IList<CustomerCashFlow> GetCashFlowsList(IList<string> str)
        {
            // Every id must parse as Int32 or Convert.ToInt32 throws; each id is looked up on its
            // own, and records in any other status are dropped without notice, which is how
            // ModifyCashFlowsStatus detects repeated submissions. Duplicate ids produce duplicate
            // entries.
            List<CustomerCashFlow> list = new List<CustomerCashFlow>();
            var cashFlowService = new CustomerCashFlowService();
            foreach (var item in str)
            {//分成单个id
                var id = Convert.ToInt32(item);
                var model = cashFlowService.GetCustomerCashFlowById(id);
                if (model.Status==(int)CustomerCashFlowOperateStatus.UnderReview)
                {
                    list.Add(model);
                }
               
            }
            return list;
        }

        /// <summary>
        /// Gathers three lookups for one customer ID into a single view model: the distribution
        /// report, every cash account whose CustomerID matches, and the address flagged IsDefault.
        /// The whole object is returned as one JSON string.
        /// </summary>
        public string GetCustomerDistributionView(int ID)
        {
            CustomerDistributionView model = new CustomerDistributionView();
            ICustomerDistributionReportService customerDistribution = new CustomerDistributionReportService();
            ICustomerCashAccountService  customerCashAccount = new CustomerCashAccountService();
            IAddressService address = new AddressService();
            model.customerDistributionReport = customerDistribution.GetCustomerDistributionReportById(ID);
            model.customerCashAccount = customerCashAccount.Filters(x=>x.CustomerID==ID).ToList();
            model.address = address.Find(x=>x.CustomerID==ID&&x.IsDefault);
            return AppHelper.JsonSerializer(model);
        }




        /// <summary>
        /// This and the next two endpoints each serialize a whole service result to JSON, with no
        /// paging or filtering applied here.
        /// </summary>
        public string GetAllCustomerAndShopName()
        {
            return AppHelper.JsonSerializer(_customerService.GetAllCustomerAndShopName());
        }

        public string GetOrderNumberAndCustomerAccount()
        {
            return AppHelper.JsonSerializer(_OrderService.GetOrderNumberAndCustomerAccount());
        }

        public string GetCustomerCashAccount()
        {
            return AppHelper.JsonSerializer(_CustomerCashFlowService.GetCustomerCashAccount());
        }

        /// <summary>
        /// 设置提现
        /// </summary>
        /// <returns></returns>
        public ActionResult ShowWithdrawalList()
        {
            SetCommissionService SetCommissionService=new SetCommissionService();

            // Find with an always-true predicate returns one commission settings record, which the
            // view reads from ViewData["SetCommission"].
            var SetCommission = SetCommissionService.Find(x=>true);

            ViewData["SetCommission"]= SetCommission;

            return View();
        }

        /// <summary>
        /// editsetcommission
        /// </summary>
        /// <returns></returns>
        /// 
        [HttpPost]
        public ActionResult EditSetCommission()
        {
            // All three values arrive as posted form fields, read as strings.
            string price = Request["MinaAmountCash"];

            string times = Request["IntTimes"];

            string day = Request["Day"];

            SetCommissionService SetCommissionService = new SetCommissionService();

            // Loads the same settings record that ShowWithdrawalList displays; its fields are
            // overwritten in place and saved through ModifySetCommission.
            MIDENIA.MetaData.Customer.Model.SetCommission SetCommission = SetCommissionService.Find(x => true);

            // Convert.ToDecimal gives 0 for a missing field but throws on empty or non-numeric
            // text, unlike the two fields below.
            SetCommission.MinaAmountCash = Convert.ToDecimal(price);

            // A missing or empty IntTimes stores null rather than 0, and Day below follows the
            // same rule; non-numeric text throws.
            if (!string.IsNullOrEmpty(times))
            {
                SetCommission.IntTimes = Convert.ToInt32(times);
            }
            else
            {
                SetCommission.IntTimes = null;
            }
           
            if (!string.IsNullOrEmpty(day))
            {
                SetCommission.Day = Convert.ToInt32(day);
            }
            else
            {
                SetCommission.Day = null;
            }

            SetCommissionService.ModifySetCommission(SetCommission);
            return Content("ok");
        }

        /// <summary>
        /// 打开tallup客户身份首页
        /// </summary>
        /// <returns></returns>
        public ActionResult TallupList()
        {
            return View();
        }

        public ActionResult GetTallupList(int CurrentPageIndex, int PageSize, string searchName)
        {
            //第一个接收数据列表的参数

            PagedList<OrderView> results = new PagedList<OrderView>();
           
            var orderService=new WSOrderService();
            //通用查询Groups条件
            var groups = Request["groups"];

            // Searches orders with IsDRP set and the fixed Type 7, asking the service to also load
            // distributor and shop names; paging comes from the caller's PageSize and
            // CurrentPageIndex.
            OrderViewFilter filter = new OrderViewFilter();

            filter.SearchName = searchName;

            filter.IsDRP = true;

            filter.IsLoadDrpCustomerName = true;//加载分销商名称

            filter.PageSize = PageSize;
            filter.PageNum = CurrentPageIndex;
            filter.Type = 7;//搜索方式
            filter.IsLoadShopName = true;//加载店铺名称

            results.CurrentPageIndex = CurrentPageIndex;

            OrderViewListResponse result = orderService.SearchOrder(filter);

            // On failure the partial view is rendered with no model at all, while the success path
            // passes the paged list.
            if (result == null || result.ErrorCode != (int) Status.Success)
            {
                return PartialView("TallupView");
            }

            results.DataSource = result.Entities;
            results.TotalRecords = result.RowsCount;
            results.PagesNumber = result.Entities.Count;
            
            return PartialView("TallupView", results);
        }


        /// <summary>
        /// 运费备注修改
        /// </summary>
        /// <returns></returns>
        public ActionResult ModifyComment(string Srt, string Comment)
        {
            // Every id in the JSON array gets the same Comment; content is overwritten on each
            // pass, so the reply is the service result for the last id only, and an empty array
            // returns an empty string.
            string content = "";

            //转集合
            var list = AppHelper.JsonDeserialize<List<string>>(Srt);

            foreach (var item in list)
            {//分成单个id
                var id = Convert.ToInt32(item);
                content = _customerService.ModifyComment(id, Comment);
            }
            return Content(content);
        }

        /// <summary>
        /// 销售趋势
        /// </summary>
        /// <returns></returns>
        public ViewResult SalesTendency()
        {
            return View();
        }

        /// <summary>
        /// 分销会员销售列表
        /// </summary>
        /// <param name="PageIndex">页码</param>
        /// <param name="PageCount">数量</param>
        /// <returns>返回分页控件</returns>
        public ActionResult ShowDistriSaleList(int PageIndex, int PageCount, string Search, string SortName, string Direction)
        {
            int count;
            OrderService service = new OrderService();
            var SalesReport = new List<DistributionSalesReport>();
            Dictionary<string, string> SortList = new Dictionary<string, string>();
            // A sort entry is added only when both name and direction are given; otherwise an
            // empty dictionary is passed and ordering is left to the service.
            if (!string.IsNullOrEmpty(SortName) && !string.IsNullOrEmpty(Direction))
            {
                SortList.Add(SortName, Direction);
            }
            //搜索关键字，排序字段，当前页，每页记录数量
            SalesReport = service.GetDistributionSalesList(Search, SortList, PageIndex, PageCount, out count);
            PagedList<DistributionSalesReport> paged = new PagedList<DistributionSalesReport>();
            paged.DataSource = SalesReport;
            // Here PagesNumber holds the requested page size, not the row count used by the other
            // list actions.
            paged.PagesNumber = PageCount;
            paged.TotalRecords = count;
            paged.CurrentPageIndex = PageIndex;
            ViewData["total"] = count;
            // Row range for the page header: PageIndex 3 with PageCount 15 gives rows 31 to 45.
            // RowEnd is not reduced on a final partial page, so with 40 records page 3 still
            // reports 45.
            ViewData["RowStart"] = (PageIndex - 1) * PageCount + 1;
            ViewData["RowEnd"] = PageIndex * PageCount;
            return PartialView("DistributionSalesView", paged);
        }

        /// <summary>
        /// 批量修改客户密码
        /// </summary>
        /// <returns></returns>
        public string SetCustomerPassWord(string ids, string inputPassword)
        {
            try
            {
                // Same pattern as ReSetPassword, but every listed customer is given inputPassword
                // exactly as passed.
                var list = AppHelper.JsonDeserialize<List<string>>(ids);
                MIDENIA.Service.Customer.Services.CustomerService service = new MIDENIA.Service.Customer.Services.CustomerService();
                service.SetCustomerPassWord(list, inputPassword);
                return Error.Empty.ToJson();

            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                return new Error("-1", ex.Message).ToJson();

            }

        }

        /// <summary>
        /// 分销会员返利管理
        /// </summary>
        /// <returns></returns>
        public ActionResult CurrTest()
        {
            return View();
        }

        /// <summary>
        /// 分销商待审核首页主页跳转
        /// </summary>
        /// <returns></returns>
        public ActionResult DistributorsPendingAudit()
        {
            DistributorsAuditService serviceDistro = new DistributorsAuditService();

            // When no audit configuration record is found, IsOpen falls back to 0; otherwise it
            // carries NeedExamine.
            var AuditConfig = serviceDistro.Find(da => true);

            ViewData["IsOpen"] = AuditConfig == null ? 0 : AuditConfig.NeedExamine;

            return View();
        }

        /// <summary>
        /// 批量审核
        /// </summary>
        /// <param name="CustomerIDsStr"></param>
        /// <returns></returns>
        public ActionResult SetAuditStatus(string CustomerIDsStr)
        {

            var CustomerIDs = AppHelper.JsonDeserialize<List<string>>(CustomerIDsStr);

            // An empty id array returns the failure message without querying anything.
            if (CustomerIDs.Count > 0)
            {
              
                OpenedService service = new OpenedService();

                // Ids are matched against the Opened record's Code as strings; each match gets
                // AuditStatus 0 and is saved one at a time, and "ok" is returned even when nothing
                // matched.
                List<MIDENIA.MetaData.Market.Model.Opened> setList = service.Filter(c => CustomerIDs.Contains(c.Code)).ToList();

                if (setList.Count > 0)
                {
                    foreach (var item in setList)
                    {
                        item.AuditStatus = 0;
                        service.ModifyOpened(item);
                    }
                }
                return Content("ok");

            }
            return Content("加载数据失败");


        }
        #endregion
    }
}

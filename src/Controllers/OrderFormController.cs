/*
 * Serves the back-office order pages as an MVC controller: it renders views, returns orders,
 * customers and logs as LitJson text, and forwards batch shipping, remark, delay, logistics and
 * tag changes to the order service. Most string-returning actions share one convention: success
 * returns Error.Empty as JSON, and any caught exception is logged and returned as an Error with
 * code "-1" and the exception message. The background order download is a three-call sequence
 * keyed by a task ID kept in the session, so StartDownloadOrder must run before the status or
 * clear calls. Other actions build paged lists with per-filter counts, Excel exports, positioned
 * HTML for express waybill printing, print and payment checks, and manual price adjustments that
 * both record an OrderPrice and change the order amount.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using LitJson;
using MIDENIA.App.BMC.UI.Infrastructure;
using MIDENIA.Framework;
using MIDENIA.Framework.MetaData.Messaging;
using MIDENIA.Framework.Web.Mvc;
using MIDENIA.MetaData.Custom.Filter;
using MIDENIA.MetaData.Delivery.Messaging;
using MIDENIA.MetaData.Order.Messaging;
using MIDENIA.MetaData.Order.Model;
using MIDENIA.MetaData.Order.Status;
using MIDENIA.MetaData.Order.View;
using MIDENIA.Service.Customer;
using MIDENIA.Service.Customer.Services;
using MIDENIA.Service.Customer.Services.Interfaces;
using MIDENIA.Service.Delivery.Services;
using MIDENIA.Service.Order.Mapper;
using MIDENIA.Service.Order.Messaging;
using MIDENIA.Service.Order.Services;
using MIDENIA.Service.WS;
using V5ESB.Utilities;
using MIDENIA.Service.Product.Services;
using MIDENIA.Service.Security.Services;
using MIDENIA.Service.Order.Repositories;
using MIDENIA.Service.Security.Services.Interfaces;
using MIDENIA.MetaData.Security;
using MIDENIA.Service.Delivery.Repositories;
using MIDENIA.Portal.WeiXin.Services;
using MIDENIA.Portal.WeiXin.Services.Interfaces;
using MIDENIA.Portal.WeiXin.Repositories;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.MetaData.Delivery.Model;
using MIDENIA.Service.Delivery.Services.Interfaces;
using MIDENIA.Excel;
using MIDENIA.Framework.MetaData;
using MIDENIA.Excel.Columns;
using MIDENIA.Excel.SheetModel;

namespace MIDENIA.App.BMC.UI.Controllers
{
    #region BMC订单渠道

    /// <summary>
    /// Every action inherits the authorization behaviour of AuthorizedController; the services held
    /// in fields are created with the controller instance and shared by all of its actions.
    /// </summary>
    public class OrderFormController : AuthorizedController
    {
        private string _resposnes = string.Empty;

        //订单服务层
        private readonly OrderService _orderService = new OrderService();

        /// <summary>
        /// Used only by GetOrderAndProductView; every other order read and write goes through
        /// _orderService.
        /// </summary>
        private readonly WSOrderService _WSOrderService = new WSOrderService();

        //订单查看东
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult OrderList1()
        {
            return View();
        }

        public ActionResult OrderList()
        {
            // Gives the view a JSON OrderSendList whose only entry is a single default-constructed
            // OrderSend.
            var orderSend = new OrderSend();
            var listOrderSend = new OrderSendList();
            listOrderSend.OrderSendLists = new List<OrderSend>();
            listOrderSend.OrderSendLists.Add(orderSend);

            ViewData["OrderSendList"] = listOrderSend.ToJson();
            // A missing MenuCode becomes an empty string and every '#' is removed, so "#orders"
            // becomes "orders"; appCode is passed through as is, including null.
            var menuCode = Request["MenuCode"] ?? string.Empty;
            ViewData["menuCode"] = menuCode.Replace("#", string.Empty);

            var appCode = Request["appCode"];
            ViewData["appCode"] = appCode;

            return View();
        }

        //获取订单以及产品（新增修改删除的数据显示）
        public ActionResult GetOrdelView(int id)
        {
            // The combined order and product view is serialised with LitJson and returned as raw
            // text content, not as a JSON result type.
            var order = GetOrderAndProductView(id);
            string json = LitJson.JsonMapper.ToJson(order);

            return Content(json);
        }

        //获取订单对应的顾客的信息（订单查看）
        public ActionResult GetOrderCustomer(int id)
        {
            ICustomerService _customerService = new CustomerService();
            var customerReport = _customerService.GetCustomerReportID(id);
            // Returns the literal text "no" when no customer report exists for the ID, so callers
            // must check for it before parsing JSON.
            if (customerReport == null)
            {
                return Content("no");
            }
            var json = LitJson.JsonMapper.ToJson(customerReport);

            return Content(json);
        }

        //订单操作轨迹
        public ActionResult GetOrderLog(string orderNumber)
        {

            var orderLogList = _orderService.GetOrderLogList(orderNumber);
            // An empty log list answers "no" rather than an empty JSON array.
            if (orderLogList.Count > 0)
            {
                string json = LitJson.JsonMapper.ToJson(orderLogList);
                return Content(json);

            }
            return Content("no");
        }
        //获取顾客消费
        public int CustomerConsume(int customertId)
        {
            return _orderService.GetCustomerConsume(customertId);
        }
        //获取顾客门店名称
        public string CustomerShopPath(int customertId)
        {
            return _orderService.GetCustomerShopPath(customertId);
        }
        //自动审核异为常订单
        public ActionResult OrderAlert()
        {
            return View();
        }

        /// <summary>
        /// 返回混合的订单对象
        /// </summary>
        public OrderView GetOrderAndProductView(int id)
        {
            return _WSOrderService.GetOrderView(id);
        }

        //括约Api是否过期
        public string IsOutOfDate()
        {
            return _orderService.IsOutOfDate();
        }
        /// <summary>
        /// Session key under which StartDownloadOrder stores the download task ID;
        /// GetDownloadOrderStatus and ClearDownloadOrder read the same key.
        /// </summary>
        private static readonly string orderTaskKey = "OrderTaskKey";
        public string StartDownloadOrder()
        {
            Logger.Debug("StartDownloadOrder executed");
            try
            {
                // The task ID is kept only in the user's session, so status and clear calls must
                // come from the same session that started the download.
                string taskId = _orderService.StartDownloadOrder();
                Session[orderTaskKey] = taskId;
                return Error.Empty.ToJson();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                return new Error("-1", ex.Message).ToJson();
            }
        }

        /// <summary>
        /// Returns the service's status object as JSON and also writes that same JSON to the debug
        /// log on every poll.
        /// </summary>
        public string GetDownloadOrderStatus()
        {
            Logger.Debug("GetDownloadOrderStatus executed");
            try
            {
                // If no download was started in this session, the entry is null, ToString throws,
                // and the catch below returns an Error with code "-1".
                string taskId = Session[orderTaskKey].ToString();
                var result = _orderService.GetTaobaoDownloadStatus(taskId);
                Logger.Debug(result.ToJson());
                return result.ToJson();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                return new Error("-1", ex.Message).ToJson();
            }
        }

        public string ClearDownloadOrder()
        {
            Logger.Debug("ClearDownloadOrder executed");
            try
            {
                // Same session lookup as the status call; clearing does not remove the session
                // entry, so the old task ID stays there until another start overwrites it.
                string taskId = Session[orderTaskKey].ToString();
                var result = _orderService.ClearTaobaoDownload(taskId);
                return result.ToJson();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                return new Error("-1", ex.Message).ToJson();
            }
        }

        //订单跳转搜索订单名称
        public List<OrderReport> GetShowOrderName(string name)
        {
            // Returns at most ten matches from page index 0, newest ID first.
            int pageSize = 10;
            int pageIndex = 0;
            List<OrderReport> orderReport = new List<OrderReport>();

            // A null name returns an empty list without querying; an empty name passes the
            // IsNullOrEmpty test inside the predicate, so it matches every order and yields the
            // ten newest.
            if (name != null)
            {
                var orderReportRepository = new OrderReportRepository();
                int total = 0;

                // A report matches when the name exactly equals its order number, code, customer,
                // receiver name or receiver mobile; searching a phone number therefore finds the
                // orders received at that number.
                var effectiveOrder = orderReportRepository.GetPaged(ref total, x => string.IsNullOrEmpty(name) || x.OrderNumber == name || x.Code == name || x.Customer == name || x.ReceivingName == name || x.ReceivingMobilePhone == name, x => x.OrderByDescending(o => o.ID), string.Empty, pageIndex, pageSize).ToList();

                if (effectiveOrder.Count != 0)
                {

                    foreach (var item in effectiveOrder)
                    {
                        orderReport.Add(item);
                    }
                }

            }
            return orderReport;
        }

        //物流方式更新
        public string UpdateLogistics(string orderViewStr, string check)
        {
            try
            {
                // The order view arrives as JSON; check is passed unchanged to the service, whose
                // returned string becomes the response.
                var order = AppHelper.JsonDeserialize<OrderView>(orderViewStr);
                return _orderService.UpdateLogistics(order, check);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                return new Error("-1", ex.Message).ToJson();
            }
        }

        //批量发货
        public string BatchSend(string batchSend)
        {
            Logger.Debug("BatchSend->" + batchSend);
            try
            {
                // batchSend is a JSON OrderSendList; an empty OrderSendLists returns an empty
                // string without calling any service.
                var send = AppHelper.JsonDeserialize<OrderSendList>(batchSend);
                if (send.OrderSendLists.Count == 0)
                {
                    return "";
                }
                // The shipping update runs first and its result is the response; WeChat delivery
                // notices are sent afterwards, and because WxBatchSend catches and logs its own
                // errors, a failed notice does not change what this action returns.
                var result = _orderService.GetOrederBatchSend(send, GetCurrentUser());
                WxBatchSend(send.OrderSendLists);
                return result;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                // Unlike most actions here, this failure path uses an empty error code instead of
                // "-1".
                return new Error("", ex.Message).ToJson();
            }
        }



        //物流公司
        public string GetOrderLogistics()
        {
            return _orderService.GetOrderLogistics();
        }

        public string CheckSend(string srt, string hiddenLogistics)
        {
            try
            {
                // srt is a JSON list of strings, handed to CheckSend together with the chosen
                // logistics value and the current user.
                var sendList = AppHelper.JsonDeserialize<List<string>>(srt);
                var normalService = new NormalService();
                _orderService.CheckSend(sendList, hiddenLogistics, GetCurrentUser());
                return Error.Empty.ToJson();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                return new Error("-1", ex.Message).ToJson();
            }
        }



        public string WxBatchSend(List<OrderSend> orderSendList)
        {
            try
            {
                // One access token and one WeChat configuration record are fetched for the whole
                // batch; Find(x => true) takes the first record the warranty service finds, with
                // no filter.
                INormalService normalService = new NormalService();
                var accessToken = normalService.GetAccessToken();
                IWarrantyService _warrantyService = new WarrantyService();
                var weixinConfig = _warrantyService.Find(x => true);
                foreach (var item in orderSendList)
                {
                    // Only orders that exist and whose Payment is exactly "WxPay" get a delivery
                    // notice; all other orders in the batch are skipped silently.
                    var order = _orderService.GetOrderByNumber(item.OrderNumber);
                    if (order != null && order.Order.Payment == "WxPay")
                    {
                        // If no configuration record exists, the first WxPay order throws here;
                        // notices sent before that point are not undone, and the error is logged
                        // and returned as JSON.
                        _orderService.DeliverNotify(item.OrderNumber, accessToken, weixinConfig.AppID.ToString());
                    }

                }
                return Error.Empty.ToJson();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                return new Error("-1", ex.Message).ToJson();
            }
        }

        // 延长收货时间
        public string DelayReceiveTime(string multiOrderIdStr, int days)
        {
            Logger.Debug("multiOrderIDStr -> " + multiOrderIdStr);
            Logger.Debug("days -> " + days);
            try
            {
                // multiOrderIdStr is a JSON array of order ID strings, for example
                // ["1001","1002"]; days is passed unchanged to the service along with the current
                // user.
                var multiOrderIDs = AppHelper.JsonDeserialize<List<string>>(multiOrderIdStr);
                return _orderService.DelayReceiveTime(multiOrderIDs, days, GetCurrentUser());
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                return new Error("-1", ex.Message).ToJson();
            }
        }

        //修改备注
        public string ChangeRemark(string multiOrderIdStr, string remark)
        {
            Logger.Debug("multiOrderIDStr -> " + multiOrderIdStr);
            Logger.Debug("remark -> " + remark);
            try
            {
                // Every listed order gets the same remark, and success is reported whenever the
                // service call completes without an exception.
                var multiOrderIDs = AppHelper.JsonDeserialize<List<string>>(multiOrderIdStr);
                _orderService.ChangeRemark(multiOrderIDs, remark, GetCurrentUser());
                return Error.Empty.ToJson();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                return new Error("-1", ex.Message).ToJson();
            }
        }

        //订单修改获取上一笔订单
        public Order GetOrderPrevious(Order order)
        {
            return _orderService.GetOrderPrevious(order);
        }
        //订单修改获取下一笔订单
        public Order GetOrderNextId(Order order)
        {
            return _orderService.GetOrderNextId(order);
        }

        public string GetDivide(string divide, string appCode)
        {
            return _orderService.GetDivide(divide, appCode);
        }



        #region ExportOrder

        public ActionResult ExportOrder(string multiOrderNo)
        {
            // A null or empty list of order numbers skips the search and produces an Excel result
            // with no rows.
            List<OrderView> orderViews = new List<OrderView>();
            if (!string.IsNullOrEmpty(multiOrderNo))
            {
                // Extra data and shop names are loaded for the export; only the first page of up
                // to 1000 matching orders is read, so any orders beyond that are not exported.
                OrderViewFilter filter = new OrderViewFilter()
                {
                    IsLoadExtra = true,
                    IsLoadShopName = true,
                    PageNum = 1,
                    PageSize = 1000,
                };
                // Numbers are split on commas without trimming, so "A1, A2" searches for "A1" and
                // " A2".
                filter.OrderNumbers = multiOrderNo.Split(',').ToList();
                orderViews = _orderService.SearchOrderList(filter);
            }
            List<ExportOrderView> exportOrders = new List<ExportOrderView>();
            foreach (var item in orderViews)
            {
                // Each OrderView becomes one ExportOrderView, and the list is handed to
                // ExcelResult with ExportOrderProduct as its second type argument.
                exportOrders.Add(new ExportOrderView(item));
            }

            return new ExcelResult<ExportOrderView, ExportOrderProduct>(exportOrders);
        }
        #endregion


        public ActionResult OrderTableList(int orderPageIndex)
        {
            int total;
            var where = Request["Where"];
            var group = Request["Groups"];
            PagedList<OrderReport> orderList = new PagedList<OrderReport>();
            orderList.CurrentPageIndex = orderPageIndex;
            // Counts are computed only when Groups is sent; ParseGroups must yield at least three
            // entries, because groups[1] and groups[2] are read below, and the app code comes from
            // GetGroupValue on the first entry.
            if (group != null)
            {
                var groups = ParseGroups(group);
                var appCode = GetGroupValue(groups[0]);
                // Each count reuses the same Where filter with a different group string: with
                // appCode "A" and groups[1] "B", the Y1 count is filtered by "AppCode-A,B,Y1". The
                // X keys use the app code alone, the Y keys add groups[1], and the Z keys add both
                // groups[1] and groups[2], which makes sixteen service calls per request.
                ViewData["tempQuanBu"] = _orderService.GetOrderCount(where, string.Format("AppCode-{0},X1", appCode));
                ViewData["FenXiao"] = _orderService.GetOrderCount(where, string.Format("AppCode-{0},X3", appCode));
                ViewData["tempZhiXiao"] = _orderService.GetOrderCount(where, string.Format("AppCode-{0},X2", appCode));
                ViewData["tempDFH"] = _orderService.GetOrderCount(where, string.Format("AppCode-{0},{1},Y1", appCode, groups[1]));
                ViewData["tempWTDD"] = _orderService.GetOrderCount(where, string.Format("AppCode-{0},{1},Y2", appCode, groups[1]));
                ViewData["tempDDFK"] = _orderService.GetOrderCount(where, string.Format("AppCode-{0},{1},Y3", appCode, groups[1]));
                ViewData["tempYFH"] = _orderService.GetOrderCount(where, string.Format("AppCode-{0},{1},Y4", appCode, groups[1]));
                ViewData["tempTKZ"] = _orderService.GetOrderCount(where, string.Format("AppCode-{0},{1},Y5", appCode, groups[1]));
                ViewData["tempJYCG"] = _orderService.GetOrderCount(where, string.Format("AppCode-{0},{1},Y6", appCode, groups[1]));
                ViewData["tempJYGB"] = _orderService.GetOrderCount(where, string.Format("AppCode-{0},{1},Y7", appCode, groups[1]));
                ViewData["tempLSDD"] = _orderService.GetOrderCount(where, string.Format("AppCode-{0},{1},Y8", appCode, groups[1]));

                ViewData["tempToday"] = _orderService.GetOrderCount(where, string.Format("AppCode-{0},{1},{2},Z1", appCode, groups[1], groups[2]));
                ViewData["tempYesterday"] = _orderService.GetOrderCount(where, string.Format("AppCode-{0},{1},{2},Z2", appCode, groups[1], groups[2]));
                ViewData["tempThisWeek"] = _orderService.GetOrderCount(where, string.Format("AppCode-{0},{1},{2},Z3", appCode, groups[1], groups[2]));
                ViewData["tempThisMonth"] = _orderService.GetOrderCount(where, string.Format("AppCode-{0},{1},{2},Z4", appCode, groups[1], groups[2]));
                ViewData["tempAMonthAgo"] = _orderService.GetOrderCount(where, string.Format("AppCode-{0},{1},{2},Z5", appCode, groups[1], groups[2]));
            }

            // The list itself always loads, with a fixed page size of 15; PagesNumber receives the
            // number of rows on this page, for example 7 when the last page holds 7 orders.
            orderList.DataSource = _orderService.GetOrderList(where, group, 15, orderPageIndex, out total);
            orderList.TotalRecords = total;
            orderList.PagesNumber = orderList.DataSource.Count;
            return PartialView("OrderWholeView", orderList);
        }

        /// <summary>
        /// Uses the same counting and paging as OrderTableList, but renders the DistributorView
        /// partial instead of OrderWholeView.
        /// </summary>
        public ActionResult DistributorList(int orderPageIndex)
        {
            int total;
            var where = Request["Where"];
            var group = Request["Groups"];
            PagedList<OrderReport> orderList = new PagedList<OrderReport>();
            orderList.CurrentPageIndex = orderPageIndex;
            if (group != null)
            {
                var groups = ParseGroups(group);
                var appCode = GetGroupValue(groups[0]);
                ViewData["tempQuanBu"] = _orderService.GetOrderCount(where, string.Format("AppCode-{0},X1", appCode));
                ViewData["FenXiao"] = _orderService.GetOrderCount(where, string.Format("AppCode-{0},X3", appCode));
                ViewData["tempZhiXiao"] = _orderService.GetOrderCount(where, string.Format("AppCode-{0},X2", appCode));
                ViewData["tempDFH"] = _orderService.GetOrderCount(where, string.Format("AppCode-{0},{1},Y1", appCode, groups[1]));
                ViewData["tempWTDD"] = _orderService.GetOrderCount(where, string.Format("AppCode-{0},{1},Y2", appCode, groups[1]));
                ViewData["tempDDFK"] = _orderService.GetOrderCount(where, string.Format("AppCode-{0},{1},Y3", appCode, groups[1]));
                ViewData["tempYFH"] = _orderService.GetOrderCount(where, string.Format("AppCode-{0},{1},Y4", appCode, groups[1]));
                ViewData["tempTKZ"] = _orderService.GetOrderCount(where, string.Format("AppCode-{0},{1},Y5", appCode, groups[1]));
                ViewData["tempJYCG"] = _orderService.GetOrderCount(where, string.Format("AppCode-{0},{1},Y6", appCode, groups[1]));
                ViewData["tempJYGB"] = _orderService.GetOrderCount(where, string.Format("AppCode-{0},{1},Y7", appCode, groups[1]));
                ViewData["tempLSDD"] = _orderService.GetOrderCount(where, string.Format("AppCode-{0},{1},Y8", appCode, groups[1]));

                ViewData["tempToday"] = _orderService.GetOrderCount(where, string.Format("AppCode-{0},{1},{2},Z1", appCode, groups[1], groups[2]));
                ViewData["tempYesterday"] = _orderService.GetOrderCount(where, string.Format("AppCode-{0},{1},{2},Z2", appCode, groups[1], groups[2]));
                ViewData["tempThisWeek"] = _orderService.GetOrderCount(where, string.Format("AppCode-{0},{1},{2},Z3", appCode, groups[1], groups[2]));
                ViewData["tempThisMonth"] = _orderService.GetOrderCount(where, string.Format("AppCode-{0},{1},{2},Z4", appCode, groups[1], groups[2]));
                ViewData["tempAMonthAgo"] = _orderService.GetOrderCount(where, string.Format("AppCode-{0},{1},{2},Z5", appCode, groups[1], groups[2]));
            }

            orderList.DataSource = _orderService.GetOrderList(where, group, 15, orderPageIndex, out total);
            orderList.TotalRecords = total;
            orderList.PagesNumber = orderList.DataSource.Count;
            return PartialView("DistributorView", orderList);
        }

        #region 打印物流模板

        public ActionResult PrintPreview()
        {
            // expressIDs is passed through to the preview view unchanged.
            string expressIDs = Request["expressIDs"];
            ViewData["expressIDs"] = expressIDs;
            return View();
        }

        public ActionResult ExpressPrintTemplate()
        {
            // Without an id the response is the text "error"; a non-numeric id makes int.Parse
            // below throw, since nothing in this action catches it.
            if (string.IsNullOrEmpty(Request["id"]))
            {
                return Content("error");
            }

            string condition = "";
            if (!string.IsNullOrEmpty(Request["condition"]))
            {
                condition = Request["condition"];
            }

            var logisticsCompanyService = new LogisticsCompanyService();

            var id = int.Parse(Request["id"]);
            // The express company is found by matching its Name to the order's ExpressName text,
            // so the two must be spelled identically.
            var order = this._orderService.Find(o => o.ID == id);
            var express = logisticsCompanyService.Find(l => l.Name == order.ExpressName);

            if (express != null)
            {
                // The first template whose ExpressID matches the company is used, and its
                // positioned elements come from the TemplateElement rows for that template.
                var template = new TemplateService().Find(t => t.ExpressID == express.ID);
                if (template != null)
                {

                    var templateELementList = new TemplateElementService().Filter(t => t.TemplateID == template.ID).ToList();

                    var elementService = new ElementService();

                    var elementList = new List<Element>();

                    Element element = null;
                    foreach (var temp in templateELementList)
                    {
                        element = elementService.Find(t => t.ID == temp.ElementID);
                        if (element != null)
                        {
                            elementList.Add(element);
                        }
                    }

                    // Receiver fields come from the order view's Invoice, and sender fields come
                    // from the logistics address marked IsDefault.
                    var viewModel = _orderService.GetOrderView(id);

                    Invoice invoice = viewModel.Invoice;

                    //发件人信息
                    var logisticsAddress = new LogisticsAddressRepository().Find(l => l.IsDefault == true);

                    // When condition equals "checkIsCanPrtint" exactly, the call is only a probe:
                    // it answers "Can Print" once the company and template are found, without
                    // building any HTML.
                    if (condition == "checkIsCanPrtint")
                    {
                        return Content("Can Print");
                    }

                    StringBuilder sb = new StringBuilder();

                    // The outer box uses template.Length as the CSS width and template.Width as
                    // the CSS height, with the template image as its background; Length 870 and
                    // Width 480 give an 870px by 480px box.
                    sb.Append("<div style='position: relative;width:" + template.Length + "px;height:" + template.Width + "px;background:url(" + template.ImageUrl + ") no-repeat left center;'>");

                    // Each template element becomes an absolutely positioned div at its
                    // OffSetX/OffSetY, and its ElementID chooses the field shown; order values are
                    // HTML-encoded before insertion, and element IDs outside 1 to 13 add nothing.
                    foreach (var temp in templateELementList)
                    {
                        if (temp.ElementID == 1)
                        {
                            sb.Append("<div id='tip1' style='position: absolute;top:" + temp.OffSetY + "px;left:" + temp.OffSetX + "px'>" + HttpUtility.HtmlEncode(invoice.OrderCode) + "</div>");
                        }
                        else if (temp.ElementID == 2)
                        {
                            sb.Append("<div id='tip2' style='position: absolute;top:" + temp.OffSetY + "px;left:" + temp.OffSetX + "px'>" + HttpUtility.HtmlEncode(logisticsAddress.CompanyName) + "</div>");
                        }
                        else if (temp.ElementID == 3)
                        {
                            sb.Append("<div id='tip3' style='position: absolute;top:" + temp.OffSetY + "px;left:" + temp.OffSetX + "px'>" + HttpUtility.HtmlEncode(invoice.ReceivingName) + "</div>");
                        }
                        else if (temp.ElementID == 4)
                        {
                            sb.Append("<div id='tip4' style='position: absolute;top:" + temp.OffSetY + "px;left:" + temp.OffSetX + "px'>" + HttpUtility.HtmlEncode(invoice.ReceivingPostCode) + "</div>");
                        }
                        else if (temp.ElementID == 5)
                        {
                            // Elements 5 and 8 carry fixed quote characters instead of order data.
                            sb.Append("<div id='tip5' style='position: absolute;top:" + temp.OffSetY + "px;left:" + temp.OffSetX + "px'>''</div>");
                        }
                        else if (temp.ElementID == 6)
                        {
                            sb.Append("<div id='tip6' style='position: absolute;top:" + temp.OffSetY + "px;left:" + temp.OffSetX + "px'>" + HttpUtility.HtmlEncode(logisticsAddress.Address) + "</div>");
                        }
                        else if (temp.ElementID == 7)
                        {
                            sb.Append("<div id='tip7' style='position: absolute;top:" + temp.OffSetY + "px;left:" + temp.OffSetX + "px'>" + HttpUtility.HtmlEncode(invoice.ReceivingMobilePhone) + "</div>");
                        }
                        else if (temp.ElementID == 8)
                        {
                            sb.Append("<div id='tip8' style='position: absolute;top:" + temp.OffSetY + "px;left:" + temp.OffSetX + "px'>' '</div>");
                        }
                        else if (temp.ElementID == 9)
                        {
                            sb.Append("<div id='tip9' style='position: absolute;top:" + temp.OffSetY + "px;left:" + temp.OffSetX + "px'>" + HttpUtility.HtmlEncode(logisticsAddress.Tel) + "</div>");
                        }
                        else if (temp.ElementID == 10)
                        {
                            sb.Append("<div id='tip10' style='position: absolute;top:" + temp.OffSetY + "px;left:" + temp.OffSetX + "px'>" + HttpUtility.HtmlEncode(logisticsAddress.Zip) + "</div>");
                        }
                        else if (temp.ElementID == 11)
                        {
                            sb.Append("<div id='tip11' style='position: absolute;top:" + temp.OffSetY + "px;left:" + temp.OffSetX + "px'>" + HttpUtility.HtmlEncode(invoice.ReceivingAddress) + "</div>");
                        }
                        else if (temp.ElementID == 12)
                        {
                            sb.Append("<div id='tip12' style='position: absolute;top:" + temp.OffSetY + "px;left:" + temp.OffSetX + "px'>" + HttpUtility.HtmlEncode(invoice.Code) + "</div>");
                        }
                        else if (temp.ElementID == 13)
                        {
                            sb.Append("<div id='tip13' style='position: absolute;top:" + temp.OffSetY + "px;left:" + temp.OffSetX + "px'>" + HttpUtility.HtmlEncode(invoice.Remark) + "</div>");
                        }
                    }
                    sb.Append("</div>");
                    return Content(sb.ToString());
                }
                // The texts "no template" and "no company" let the caller tell which lookup
                // failed, and both differ from the HTML returned on success.
                return Content("no template");
            }

            return Content("no company");

        }

        

        /// <summary>
        /// Accepts a JSON int array in orderIDs, sets PrintStatusID to 2 on each matching order,
        /// and saves them all in one SaveChanges call; IDs that match no order are ignored.
        /// </summary>
        [HttpPost]
        public ActionResult ChangeOrderPrintState()
        {
            if (string.IsNullOrEmpty(Request["orderIDs"]))
            {
                return Content("error");
            }
            var listIDs = AppHelper.JsonDeserialize<List<int>>(Request["orderIDs"]);
            var orderRepository = new OrderRepository();
            var orders = orderRepository.Filter(x => listIDs.Contains(x.ID)).ToList();
            foreach (var item in orders)
            {
                item.PrintStatusID = 2;
            }
            var result = orderRepository.SaveChanges();
            // "ok" is returned only when SaveChanges reports more than zero; any other count
            // answers "error".
            if (result > 0)
            {
                return Content("ok");
            }
            return Content("error");
        }

        public ActionResult JudgeIsCanPrint()
        {
            if (string.IsNullOrEmpty(Request["orderID"]))
            {
                return Content("error");
            }
            var orderID = Convert.ToInt32(Request["orderID"]);
            var orderRepository = new OrderRepository();
            var model = orderRepository.Find(o => o.ID == orderID);
            // Printing is refused only when PaymentStatusID equals 1; every other status answers
            // "ok".
            if (model.PaymentStatusID == 1)
            {
                return Content("can not print");
            }
            return Content("ok");
        }

        #endregion

        //筛选生成标识Tag
        public void ModifyOrderTagId(string multiOrderIdStr)
        {
            // A JSON null yields a null list, which skips the service call; the action returns
            // nothing either way.
            var multiOrderIdS = AppHelper.JsonDeserialize<List<string>>(multiOrderIdStr);
            if (multiOrderIdS != null)
            {
                _orderService.ModifyOrderTagID(multiOrderIdS);
            }
        }


        //修改价格
        [HttpPost]
        public ActionResult ChangePrice()
        {
            // price arrives as text; a missing or empty value answers "error" before anything is
            // saved.
            var price = Request["price"];
            if (string.IsNullOrEmpty(price))
            {
                return Content("error");
            }
            var orderPriceService = new OrderPriceService();
            var remark = Request["changepriceremark"];

            OrderPrice orderPrice = new OrderPrice();

            // Every adjustment is recorded with CreatedBy "admin" and PaymentType 1, whatever user
            // is signed in.
            orderPrice.CreatedBy = "admin";
            orderPrice.OrderNumber = Request["ordernumber"];
            orderPrice.PaymentType = 1;
            //负数表示减去的钱，正数表示加上的钱
            if (price.IndexOf('-') != -1)
            {
                // Any '-' makes this a reduction with Type 1, and the first character is dropped
                // before parsing, so "-20.5" stores Price 20.5; without a '-', "15" stores Type 0
                // and Price 15.
                orderPrice.Type = 1;
                orderPrice.Price = Convert.ToDecimal(price.Substring(1, price.Length - 1));
            }
            else
            {
                orderPrice.Type = 0;
                orderPrice.Price = Convert.ToDecimal(price);
            }

            // A missing remark is stored as an empty string rather than null.
            if (string.IsNullOrEmpty(remark))
            {
                orderPrice.Remark = "";
            }
            else
            {
                orderPrice.Remark = remark;

            }

            orderPrice.rowCreatedDate = System.DateTime.Now;
            orderPrice.rowModifiedDate = System.DateTime.Now;


            // The OrderPrice record is saved before the order is looked up, so the adjustment is
            // recorded even if the order amount is not changed afterwards.
            orderPriceService.AddOrderPrice(orderPrice);

            //修改订单的价格
            var orderService = new OrderService();
            var order = _orderService.Find(x => x.OrderNumber == orderPrice.OrderNumber);

            if (order != null)
            {
                //价格变小
                if (orderPrice.Type == 1)
                {
                    // With Amount 100, a "-20" adjustment gives 80, while a "20" adjustment takes
                    // the branch below and gives 120.
                    order.Amount = order.Amount - orderPrice.Price;

                }
                else
                {
                    order.Amount = order.Amount + orderPrice.Price;
                }

            }

            // The changed order is saved through ModifyOrder, and the action answers "ok" once
            // that call returns.
            _orderService.ModifyOrder(order);

            return Content("ok");

        }
    }


    #endregion
}

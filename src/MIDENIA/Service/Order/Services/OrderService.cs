/*
 * Backs the order pages: list and report queries, edits, shipping, Taobao trade download through
 * the middle platform, order settings and sales reports. Edits are staged on tracked entities and
 * in the instance's invoice, product and log repositories, and Log adds one OrderLog per changed
 * order; nothing is written until SaveAll commits them. Shipping and delay operations check every
 * order first, so a failed check throws before any order changes. Download takes three calls that
 * share a comma-separated task string: StartDownloadOrder, then GetTaobaoDownloadStatus repeated,
 * then ClearTaobaoDownload.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.MetaData.Messaging;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Custom.Filter;
using MIDENIA.MetaData.DRP.Model;
using MIDENIA.MetaData.Order.Messaging;
using MIDENIA.MetaData.Order.Model;
using MIDENIA.MetaData.Order.Report;
using MIDENIA.MetaData.Order.Status;
using MIDENIA.MetaData.Order.View;
using MIDENIA.MetaData.Security.Model;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.MetaData.WeiXin.Report;
using MIDENIA.Portal.WeiXin.Repositories;
using MIDENIA.Portal.WeiXin.WeiXinCommon;
using MIDENIA.Service.Customer.Services;
using MIDENIA.Service.Delivery.Services;
using MIDENIA.Service.DRP.Services;
using MIDENIA.Service.Market.Services;
using MIDENIA.Service.Order.Data;
using MIDENIA.Service.Order.Mapper;
using MIDENIA.Service.Order.Messaging;
using MIDENIA.Service.Order.Services.Interfaces;
using MIDENIA.Service.Product.Common;
using Newtonsoft.Json.Linq;
using V5ESB.Utilities;
using OrderEntity = MIDENIA.MetaData.Order.Model.Order;

namespace MIDENIA.Service.Order.Services
{
    /// <summary>
    /// 订单服务：订单列表、发货、批量修改、淘宝订单下载和订单设置。每次操作记入订单操作轨迹
    /// </summary>
    public class OrderService : Service<OrderEntity>, IOrderService
    {
        /// <summary>
        /// 发货后自动确认收货的天数
        /// </summary>
        private const int ReceiveDays = 10;

        /// <summary>
        /// Logs, invoices and products each have their own repository here; SaveAll commits all of
        /// them, so rows added through them stay pending until it runs.
        /// </summary>
        private readonly Repository<OrderLog> _logRepository = new Repository<OrderLog>();

        private readonly Repository<Invoice> _invoiceRepository = new Repository<Invoice>();

        private readonly Repository<OrderProduct> _productRepository = new Repository<OrderProduct>();

        /// <summary>
        /// Client for the middle platform used by the download methods; each Call answers a JSON
        /// object that the code reads by key.
        /// </summary>
        private readonly MiddlePlatformClient _middlePlatform = new MiddlePlatformClient();

        #region 订单查看

        /// <summary>
        /// 订单及其发货单、商品和渠道名称，订单不存在时为null
        /// </summary>
        public OrderView GetOrderView(int id)
        {
            return ToView(Find(o => o.ID == id), true, true);
        }

        public OrderView GetOrderByNumber(string orderNumber)
        {
            return ToView(Find(o => o.OrderNumber == orderNumber), true, false);
        }

        /// <summary>
        /// A null order yields null. loadExtra adds two queries by OrderNumber; loadShopName asks
        /// ShopService, which returns an empty string for an unknown channel.
        /// </summary>
        private OrderView ToView(OrderEntity order, bool loadExtra, bool loadShopName)
        {
            if (order == null)
            {
                return null;
            }
            var view = new OrderView { Order = order };
            if (loadExtra)
            {
                view.Invoice = _invoiceRepository.Find(i => i.OrderNumber == order.OrderNumber);
                view.OrderProducts = _productRepository.Filter(p => p.OrderNumber == order.OrderNumber).ToList();
            }
            if (loadShopName)
            {
                view.ShopName = new ShopService().GetShopNameByChannelCode(order.AppCode);
            }
            return view;
        }

        public List<OrderView> SearchOrderList(OrderViewFilter filter)
        {
            // A null OrderNumbers list means no filter. Pages count from 1, and a PageNum below 1
            // acts as 1: PageNum 3 with PageSize 10 skips 20 orders. ToView runs on each order of
            // the page after it is loaded.
            return Filter(o => filter.OrderNumbers == null || filter.OrderNumbers.Contains(o.OrderNumber)).OrderByDescending(o => o.ID)
                .Skip((Math.Max(filter.PageNum, 1) - 1) * filter.PageSize).Take(filter.PageSize).ToList()
                .Select(o => ToView(o, filter.IsLoadExtra, filter.IsLoadShopName)).ToList();
        }

        /// <summary>
        /// 满足页面条件where和分组键groups（见OrderGroups）的订单数
        /// </summary>
        public int GetOrderCount(string where, string groups)
        {
            // QueryReports loads every matching row, so this count reads the whole result.
            return QueryReports(where, groups).Count;
        }

        /// <summary>
        /// 满足页面条件where和分组键groups的订单中的第pageIndex页（从1起），新的在前
        /// </summary>
        public List<OrderReport> GetOrderList(string where, string groups, int pageSize, int pageIndex, out int total)
        {
            List<OrderReport> reports = QueryReports(where, groups);
            total = reports.Count;
            // pageIndex counts from 1, and 0 acts as 1: pageIndex 3 with pageSize 20 skips 40
            // rows. total is the count before paging, and the paging happens in memory.
            return reports.Skip(Math.Max(pageIndex - 1, 0) * pageSize).Take(pageSize).ToList();
        }

        private static List<OrderReport> QueryReports(string where, string groups)
        {
            // The channel code from groups is the single query argument, bound to ToCondition's
            // @p0; when groups has no AppCode key the code is empty and the channel clause passes
            // every row.
            string sql = "SELECT * FROM " + Repository<OrderReport>.TableName + " WHERE " + OrderGroups.ToCondition(where, groups) + " ORDER BY ID DESC";
            return new Repository<OrderReport>().Query(sql, OrderGroups.AppCode(groups));
        }

        public OrderEntity GetOrderPrevious(OrderEntity order)
        {
            // Neighbours are found by ID across all orders, with no channel filter; the result is
            // null at either end.
            return Filter(o => o.ID < order.ID).OrderByDescending(o => o.ID).FirstOrDefault();
        }

        public OrderEntity GetOrderNextId(OrderEntity order)
        {
            return Filter(o => o.ID > order.ID).OrderBy(o => o.ID).FirstOrDefault();
        }

        public List<OrderLog> GetOrderLogList(string orderNumber)
        {
            return _logRepository.Filter(l => l.OrderNumber == orderNumber).OrderBy(l => l.ID).ToList();
        }

        /// <summary>
        /// 客户未关闭的订单数
        /// </summary>
        public int GetCustomerConsume(int customerID)
        {
            return Filter(o => o.CustomerID == customerID && o.StatusID != (int)OrderStatus.Closed).Count();
        }

        /// <summary>
        /// 客户注册的渠道名称
        /// </summary>
        public string GetCustomerShopPath(int customerID)
        {
            var customer = new CustomerService().Find(c => c.ID == customerID);
            return customer == null ? string.Empty : new ShopService().GetShopNameByChannelCode(customer.Source);
        }

        #endregion

        #region 订单修改

        public int ModifyOrder(OrderEntity order)
        {
            return Modify(order);
        }

        /// <summary>
        /// 标记订单的自定义标签：每项为"订单ID-标签ID"，标签ID为0时取消标记
        /// </summary>
        public void ModifyOrderTagID(List<string> orderTags)
        {
            // Example: "12-3" sets the TagID of order 12 to 3. Unknown order IDs are skipped; a
            // malformed item throws before SaveChanges, so nothing is written. No log entries are
            // made here.
            foreach (string item in orderTags)
            {
                string[] parts = item.Split('-');
                int id = int.Parse(parts[0]);
                OrderEntity order = Find(o => o.ID == id);
                if (order != null)
                {
                    order.TagID = int.Parse(parts[1]);
                }
            }
            Repository.SaveChanges();
        }

        /// <summary>
        /// 已发货的订单的自动确认收货时间延长days天
        /// </summary>
        public string DelayReceiveTime(List<string> orderIDs, int days, User user)
        {
            List<OrderEntity> orders = OrdersOf(orderIDs);
            // Every order must be Sent before any is changed; IDs with no matching order are
            // simply left out by OrdersOf.
            OrderEntity notSent = orders.FirstOrDefault(o => o.StatusID != (int)OrderStatus.Sent);
            if (notSent != null)
            {
                throw new BizException("订单[" + notSent.OrderNumber + "]不是已发货的订单，不能延长收货时间");
            }
            foreach (OrderEntity order in orders)
            {
                // Extends from the stored end, or from now when none is set: an end on day 5 plus
                // 3 days becomes day 8.
                order.DateReceiveEnd = (order.DateReceiveEnd ?? DateTime.Now).AddDays(days);
                Log(order, "延长收货时间" + days + "天", user.UserCode);
            }
            SaveAll();
            return Error.Empty.ToJson();
        }

        public void ChangeRemark(List<string> orderIDs, string remark, User user)
        {
            foreach (OrderEntity order in OrdersOf(orderIDs))
            {
                order.Remark = remark;
                Log(order, "修改备注：" + remark, user.UserCode);
            }
            SaveAll();
        }

        /// <summary>
        /// 分单：把订单（JSON的订单ID列表）交给渠道appCode处理
        /// </summary>
        public string GetDivide(string divide, string appCode)
        {
            // An unknown channel returns error code -1 as JSON instead of throwing. divide is a
            // JSON array of ID strings, for example ["5","7"].
            if (new OpenedService().GetOpenedByCode(appCode) == null)
            {
                return new Error("-1", "渠道[" + appCode + "]不存在").ToJson();
            }
            foreach (OrderEntity order in OrdersOf(divide.JsonDeserialize<List<string>>()))
            {
                order.AppCode = appCode;
                Log(order, "分单到渠道" + appCode, string.Empty);
            }
            SaveAll();
            return Error.Empty.ToJson();
        }

        #endregion

        #region 发货

        /// <summary>
        /// 修改订单的物流公司和运单号；check为"1"时同时发货
        /// </summary>
        public string UpdateLogistics(OrderView orderView, string check)
        {
            OrderEntity order = Find(o => o.ID == orderView.Order.ID);
            if (order == null)
            {
                throw new BizException("订单不存在");
            }
            // With check "1" the order must be waiting to ship and must have an express company;
            // otherwise the logistics fields change without any status check.
            if (check == "1")
            {
                CheckCanSend(order, order.OrderNumber, orderView.Order.ExpressName);
                Ship(order, orderView.Order.ExpressName, orderView.Order.ExpressNumber, string.Empty);
            }
            else
            {
                order.ExpressName = orderView.Order.ExpressName;
                order.ExpressNumber = orderView.Order.ExpressNumber;
                Log(order, "修改物流：" + order.ExpressName + " " + order.ExpressNumber, string.Empty);
            }
            SaveAll();
            return Error.Empty.ToJson();
        }

        /// <summary>
        /// 批量发货：每个订单以各自的物流公司和运单号发出；有一个不是待发货的订单时都不发
        /// </summary>
        public string GetOrederBatchSend(OrderSendList send, User user)
        {
            // Orders are looked up by number and may be null; index i pairs each order with its
            // request line.
            var orders = send.OrderSendLists.Select(s => Find(o => o.OrderNumber == s.OrderNumber)).ToList();
            // All orders are checked before any is shipped, so one bad order throws before
            // anything changes and SaveAll is never reached.
            for (int i = 0; i < orders.Count; i++)
            {
                CheckCanSend(orders[i], send.OrderSendLists[i].OrderNumber, send.OrderSendLists[i].ExpressName);
            }
            for (int i = 0; i < orders.Count; i++)
            {
                Ship(orders[i], send.OrderSendLists[i].ExpressName, send.OrderSendLists[i].ExpressNumber, user.UserCode);
            }
            SaveAll();
            return Error.Empty.ToJson();
        }

        /// <summary>
        /// 选中的订单（订单ID）以同一物流公司发出，无运单号
        /// </summary>
        public void CheckSend(List<string> orderIDs, string logistics, User user)
        {
            List<OrderEntity> orders = OrdersOf(orderIDs);
            orders.ForEach(o => CheckCanSend(o, o.OrderNumber, logistics));
            orders.ForEach(o => Ship(o, logistics, string.Empty, user.UserCode));
            SaveAll();
        }

        /// <summary>
        /// A missing order counts as not waiting to ship; orderNumber is passed separately so the
        /// message can name the requested order even then.
        /// </summary>
        private static void CheckCanSend(OrderEntity order, string orderNumber, string expressName)
        {
            if (order == null || order.StatusID != (int)OrderStatus.WaitSend)
            {
                throw new BizException("订单[" + orderNumber + "]不是待发货的订单");
            }
            if (string.IsNullOrEmpty(expressName))
            {
                throw new BizException("订单[" + orderNumber + "]没有选择物流公司");
            }
        }

        private void Ship(OrderEntity order, string expressName, string expressNumber, string userCode)
        {
            order.StatusID = (int)OrderStatus.Sent;
            order.ExpressName = expressName;
            order.ExpressNumber = expressNumber;
            order.DateSend = DateTime.Now;
            // Automatic receipt ends ReceiveDays (10) days after shipping. Ship does not save;
            // each caller ends with SaveAll.
            order.DateReceiveEnd = DateTime.Now.AddDays(ReceiveDays);
            Log(order, "发货：" + expressName + " " + expressNumber, userCode);
        }

        /// <summary>
        /// 可选的物流公司（启用的）的JSON列表
        /// </summary>
        public string GetOrderLogistics()
        {
            // Only companies whose Status equals "N" are listed, ordered by ID, and each is
            // serialized with just ID, Name and JaneSpell.
            return AppHelper.JsonSerializer(new LogisticsCompanyService().Filter(c => c.Status == "N").OrderBy(c => c.ID)
                .Select(c => new { c.ID, c.Name, c.JaneSpell }).ToList());
        }

        /// <summary>
        /// 微信支付订单的发货通知：以支付方式WxPay的paySignKey签名，通知下单客户（关注的微信用户）；答微信的错误码
        /// </summary>
        public string DeliverNotify(string orderNumber, string accessToken, string appId)
        {
            OrderEntity order = Find(o => o.OrderNumber == orderNumber);
            // The order must exist, or reading its CustomerID throws. Without a follower row the
            // openid is empty.
            UserInfo follower = new UserInfoRepository().Find(u => u.CustomerID == order.CustomerID);
            Payment payment = new PaymentService().GetPaymentByDllName("WxPay");
            // The appkey is the third comma-separated entry of the WxPay payment's QueryArray;
            // with fewer entries, or no payment, it is empty.
            string[] keys = payment == null ? new string[0] : (payment.QueryArray ?? "").Split(',');
            // The ordinal SortedDictionary keeps the keys in ascending order for the signed
            // string. The timestamp is whole seconds since the Unix epoch in UTC.
            var fields = new SortedDictionary<string, string>(StringComparer.Ordinal)
            {
                { "appid", appId }, { "appkey", keys.Length > 2 ? keys[2] : string.Empty }, { "deliver_msg", "ok" }, { "deliver_status", "1" },
                { "deliver_timestamp", ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds).ToString() },
                { "openid", follower == null ? string.Empty : follower.WeiXinOpenID }, { "out_trade_no", orderNumber }, { "transid", order.Code ?? string.Empty }
            };
            // The SHA-1 hash covers the key=value pairs joined with &, with appkey included.
            byte[] hash = SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => f.Key + "=" + f.Value))));
            // appkey is removed after hashing, so it is not posted; the signature is the hash in
            // lowercase hex, 40 characters.
            fields.Remove("appkey");
            fields["app_signature"] = string.Concat(hash.Select(b => b.ToString("x2")));
            fields["sign_method"] = "sha1";
            var answer = new WeiXinApiClient().Call("https://api.weixin.qq.com/pay/delivernotify?access_token=" + accessToken, "POST", AppHelper.JsonSerializer(fields));
            return answer["errcode"].ToString();
        }

        #endregion

        #region 淘宝订单下载

        /// <summary>
        /// 授权已过期的淘宝店铺的名称，逗号分隔；都有效时为空串
        /// </summary>
        public string IsOutOfDate()
        {
            var shopService = new ShopService();
            var working = shopService.GetWorkingShop().Select(s => s.ID).ToList();
            // Shops are matched by ID, so the result names every non-deleted shop outside the
            // working set: with shops 1 and 2 and only shop 1 working, the result is shop 2's
            // title.
            return string.Join(",", shopService.GetTaoBaoShop().Where(s => !working.Contains(s.ID)).Select(s => s.Title));
        }

        /// <summary>
        /// 经中台开始下载各个授权有效的淘宝店铺的订单，答下载任务（各店铺的任务键，逗号分隔）
        /// </summary>
        public string StartDownloadOrder()
        {
            var shops = new ShopService().GetWorkingShop();
            if (shops.Count == 0)
            {
                throw new BizException("没有授权有效的淘宝店铺");
            }
            // One trade/start call per working shop sends its Session, Account and ChannelCode.
            // The returned keys are joined with commas, such as "k1,k2", and that string is the
            // taskId for the status and clear calls.
            return string.Join(",", shops.Select(s => (string)_middlePlatform.Call("trade/start",
                new NameValueCollection { { "session", s.Session }, { "nick", s.Account }, { "code", s.ChannelCode } })["key"]));
        }

        /// <summary>
        /// 中台一次下载一页订单：每次查询进度时把新下载到的订单写入其渠道，已有的订单更新状态和金额
        /// </summary>
        public OrderDownloadStatus GetTaobaoDownloadStatus(string taskId)
        {
            // Finished starts true and is ANDed with each task's flag, so it stays true only when
            // every task has finished. Example: 30 finished plus 20 unfinished gives 50 and false.
            var status = new OrderDownloadStatus { Finished = true };
            foreach (string key in taskId.Split(','))
            {
                JObject answer = _middlePlatform.Call("trade/status", new NameValueCollection { { "key", key } });
                foreach (JToken trade in answer["trades"])
                {
                    SaveTrade((string)answer["code"], trade);
                }
                status.SuccessCount += (int)answer["success"];
                status.Finished &= (bool)answer["finished"];
            }
            // One SaveAll after all tasks writes the whole batch of new orders, invoices, products
            // and logs.
            SaveAll();
            return status;
        }

        public Error ClearTaobaoDownload(string taskId)
        {
            // Each task key gets a download/clear call; the answers are not read, and Error.Empty
            // is always returned.
            foreach (string key in taskId.Split(','))
            {
                _middlePlatform.Call("download/clear", new NameValueCollection { { "key", key } });
            }
            return Error.Empty;
        }

        private void SaveTrade(string channelCode, JToken trade)
        {
            OrderView view = TradeMapper.ToOrderView(channelCode, trade);
            // A trade already stored for this channel, matched on Source and Code (the tid), only
            // gets its status, payment status and amount refreshed. Its invoice and products stay
            // unchanged and no log is written.
            OrderEntity saved = Find(o => o.Source == channelCode && o.Code == view.Order.Code);
            if (saved != null)
            {
                saved.StatusID = view.Order.StatusID;
                saved.PaymentStatusID = view.Order.PaymentStatusID;
                saved.Amount = view.Order.Amount;
                return;
            }
            // A new trade adds the order, invoice, products and a log with the channel code as
            // author; all stay pending until the caller's SaveAll.
            Repository.Add(view.Order);
            _invoiceRepository.Add(view.Invoice);
            view.OrderProducts.ForEach(_productRepository.Add);
            Log(view.Order, "下载淘宝订单", channelCode);
        }

        #endregion

        #region 订单设置

        public void SaveGroup(GroupView groupView)
        {
            var groupRepository = new Repository<Group>();
            groupView.Group.DateCreated = DateTime.Now;
            groupRepository.Add(groupView.Group);
            // The group is committed first, and its ID is then copied into each value; a null
            // GroupValues list adds no values.
            groupRepository.SaveChanges();
            var valueRepository = new Repository<GroupValue>();
            foreach (GroupValue value in groupView.GroupValues ?? new List<GroupValue>())
            {
                value.GroupID = groupView.Group.ID;
                valueRepository.Add(value);
            }
            valueRepository.SaveChanges();
        }

        /// <summary>
        /// 保存问题订单的条件取值：每个条件（ConditionTagID、ConditionID）只有一个取值
        /// </summary>
        public void groupValueSave(GroupView groupView, User user)
        {
            var valueRepository = new Repository<GroupValue>();
            foreach (GroupValue value in groupView.GroupValues)
            {
                // Upsert keyed by ConditionTagID and ConditionID: a matching row is updated in
                // place and keeps its GroupID, while a new row takes the group's ID, or 0 when
                // Group is null. GroupValues must not be null here.
                GroupValue saved = valueRepository.Find(x => x.ConditionTagID == value.ConditionTagID && x.ConditionID == value.ConditionID);
                if (saved == null)
                {
                    saved = new GroupValue { ConditionTagID = value.ConditionTagID, ConditionID = value.ConditionID, GroupID = groupView.Group == null ? 0 : groupView.Group.ID };
                    valueRepository.Add(saved);
                }
                saved.Value = value.Value;
                saved.ModifiedBy = user.UserCode;
                saved.DateModified = DateTime.Now;
            }
            valueRepository.SaveChanges();
        }

        /// <summary>
        /// 开启疑似订单的自动取消
        /// </summary>
        public void GetSuspiciousUpdataTrue()
        {
            SetAutoCancel(true);
        }

        /// <summary>
        /// 关闭疑似订单的自动取消
        /// </summary>
        public void GetSuspiciousUpdataFales()
        {
            SetAutoCancel(false);
        }

        private static void SetAutoCancel(bool isAutoCancel)
        {
            var repository = new Repository<Suspicious>();
            // Updates the first Suspicious row the store returns; at least one row must exist, or
            // this line throws.
            repository.Find(s => true).IsAutoCancel = isAutoCancel;
            repository.SaveChanges();
        }

        public List<DownloadSetting> GetDownloadSetting()
        {
            return new Repository<DownloadSetting>().GetAll().OrderBy(s => s.ID).ToList();
        }

        public void SaveDownloadSettings(List<DownloadSetting> list)
        {
            var repository = new Repository<DownloadSetting>();
            // All rows are removed, then each setting is added with its ID reset to 0. An empty
            // list leaves the table empty, and one SaveChanges at the end commits both steps.
            repository.Remove(s => true);
            foreach (DownloadSetting setting in list)
            {
                setting.ID = 0;
                repository.Add(setting);
            }
            repository.SaveChanges();
        }

        #endregion

        private List<OrderEntity> OrdersOf(List<string> orderIDs)
        {
            // Each ID must parse as an int, or a FormatException is thrown. IDs with no order drop
            // out, and the list follows the store's order, not the input's.
            var ids = orderIDs.Select(int.Parse).ToList();
            return Filter(o => ids.Contains(o.ID)).ToList();
        }

        private void Log(OrderEntity order, string content, string userCode)
        {
            // Only adds the entry; CreatedBy may be a user code, a channel code or empty,
            // depending on the caller.
            _logRepository.Add(new OrderLog { OrderNumber = order.OrderNumber, Content = content, CreatedBy = userCode, DateCreated = DateTime.Now });
        }

        private void SaveAll()
        {
            // Orders are committed before invoices, products and logs, so order edits made through
            // the base Repository and the log rows that describe them are written in the same
            // call.
            Repository.SaveChanges();
            _invoiceRepository.SaveChanges();
            _productRepository.SaveChanges();
            _logRepository.SaveChanges();
        }

        /// <summary>
        /// 全部订单号和会员账号
        /// </summary>
        public List<string> GetOrderNumberAndCustomerAccount()
        {
            // Order numbers and customer accounts share one list: empty values are dropped, and a
            // value found in both appears once.
            return GetAll().Select(o => o.OrderNumber).Concat(new Repository<MetaData.Customer.Model.Customer>().GetAll().Select(c => c.Account))
                .Where(n => !string.IsNullOrEmpty(n)).Distinct().ToList();
        }

        /// <summary>
        /// 账号或微店名称含search的一页分销商销售；sort为列名和方向(asc/desc)，未知的列不排序，pageIndex从1起
        /// </summary>
        public List<DistributionSalesReport> GetDistributionSalesList(string search, Dictionary<string, string> sort, int pageIndex, int pageSize, out int count)
        {
            search = search ?? string.Empty;
            // A null search becomes empty, which matches every row. Rows are loaded newest ID
            // first, before any sorting.
            IEnumerable<DistributionSalesReport> sales = new Repository<DistributionSalesReport>()
                .Filter(s => (s.Account ?? "").Contains(search) || (s.ShopName ?? "").Contains(search)).OrderByDescending(s => s.ID).ToList();
            // Each known column is applied with a fresh OrderBy, so the last sort entry becomes
            // the main order; because LINQ sorting is stable, earlier orders only break its ties.
            // Example: Amount desc then Account asc orders by Account, and equal accounts by
            // Amount descending. A column's values must be comparable.
            foreach (var pair in sort)
            {
                var column = typeof(DistributionSalesReport).GetProperty(pair.Key);
                if (column != null)
                {
                    Func<DistributionSalesReport, object> key = s => column.GetValue(s, null);
                    sales = string.Equals(pair.Value, "desc", StringComparison.OrdinalIgnoreCase) ? sales.OrderByDescending(key) : sales.OrderBy(key);
                }
            }
            count = sales.Count();
            // pageIndex counts from 1; a value of 0 or less gives a negative Skip, which LINQ
            // treats as skipping nothing, so it acts as page 1.
            return sales.Skip((pageIndex - 1) * pageSize).Take(pageSize).ToList();
        }

        /// <summary>
        /// 一段日期内每天已付款订单的金额（有订单的日子）
        /// </summary>
        public List<OrderAmountByDay> GetOrderAmountByDay(DateTime fromDate, DateTime toDate)
        {
            // Days with no paid order are left out; each day's key is written as yyyy-MM-dd.
            return PaidOrdersByDay(fromDate, toDate).Select(g => new OrderAmountByDay { rowCreatedDate = g.Key.ToString("yyyy-MM-dd"), Amount = g.Sum(o => o.Amount) }).ToList();
        }

        /// <summary>
        /// 一段日期内每天已付款订单的商品件数，与GetOrderAmountByDay的日子一一对应
        /// </summary>
        public List<OrderProductCountByDay> GetOrderProductCountByDay(DateTime fromDate, DateTime toDate)
        {
            // All order product rows are loaded into memory, then each day sums the quantities of
            // the lines that belong to that day's orders. Example: lines of 2 and 1 on one order
            // and 4 on another give 7.
            var products = new Repository<OrderProduct>().GetAll().ToList();
            return PaidOrdersByDay(fromDate, toDate).Select(g => new OrderProductCountByDay
            {
                rowCreatedDate = g.Key.ToString("yyyy-MM-dd"),
                ProductCount = products.Where(p => g.Any(o => o.OrderNumber == p.OrderNumber)).Sum(p => p.Quantity)
            }).ToList();
        }

        private IEnumerable<IGrouping<DateTime, OrderEntity>> PaidOrdersByDay(DateTime fromDate, DateTime toDate)
        {
            // PaymentStatusID 2 is the value TradeMapper gives trades that are not waiting for
            // payment. The range runs from the start of fromDate through the whole of toDate,
            // whatever their times of day; grouping by day happens in memory, oldest day first.
            DateTime end = toDate.Date.AddDays(1);
            return Filter(o => o.PaymentStatusID == 2 && o.DateCreated >= fromDate.Date && o.DateCreated < end).ToList()
                .GroupBy(o => o.DateCreated.Date).OrderBy(g => g.Key);
        }

        /// <summary>
        /// 商品名称含query的一页销售排行；sort为列名和方向(asc/desc)，未知的列不排序，默认按销量从高到低，pageIndex从1起
        /// </summary>
        public List<OrderReportProduct> GetOrderSales(string query, Dictionary<string, string> sort, int pageSize, int pageIndex, out int total)
        {
            query = query ?? string.Empty;
            IEnumerable<OrderReportProduct> sales = new Repository<OrderReportProduct>()
                .Filter(s => (s.ProductName ?? "").Contains(query)).OrderByDescending(s => s.SaleCount).ToList();
            foreach (var pair in sort)
            {
                var column = typeof(OrderReportProduct).GetProperty(pair.Key);
                if (column != null)
                {
                    Func<OrderReportProduct, object> key = s => column.GetValue(s, null);
                    sales = string.Equals(pair.Value, "desc", StringComparison.OrdinalIgnoreCase) ? sales.OrderByDescending(key) : sales.OrderBy(key);
                }
            }
            total = sales.Count();
            return sales.Skip((Math.Max(pageIndex, 1) - 1) * pageSize).Take(pageSize).ToList();
        }
    }
}

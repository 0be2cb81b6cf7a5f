// Stand-in for the middle-platform server: the outside server through which the back office commands its
// Taobao shops (publishing items, putting them on and off sale, changing price and title, deleting) and
// downloads their items and orders (trades). It answers only the calls the back office's MiddlePlatformClient
// makes, from its own state: the items of each shop (by nick) and the download tasks it was asked for, kept in a
// file so that they outlive a restart as Taobao's do; the shops' trades come from its data file trades.json (read
// at each download). Calls are form POSTs to <prefix><method>; answers are JSON, {"error": reason} when it
// refuses, as Taobao would. Arguments: the URL prefix, the state file and the trades file.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiddlePlatform
{
    public class Program
    {
        private static State _state = new State();

        private static string _tradesFile;

        /// <summary>
        /// Items downloaded per status call, as Taobao pages the items of a shop.
        /// </summary>
        private const int PageSize = 40;

        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8210/";
            string file = args.Length > 1 ? args[1] : "middleplatform.json";
            _tradesFile = args.Length > 2 ? args[2] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "trades.json");
            if (File.Exists(file))
            {
                _state = JsonConvert.DeserializeObject<State>(File.ReadAllText(file));
            }
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("Middle-platform stand-in on " + prefix);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                object answer;
                try
                {
                    string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    answer = Handle(context.Request.Url.AbsolutePath.Trim('/'), HttpUtility.ParseQueryString(body, Encoding.UTF8));
                    File.WriteAllText(file, JsonConvert.SerializeObject(_state));
                }
                catch (Refusal ex)
                {
                    answer = new { error = ex.Message };
                }
                byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private static object Handle(string method, NameValueCollection values)
        {
            switch (method)
            {
                case "item/add":
                    Item added = new Item { NumIID = ++_state.LastNumIID, ApproveStatus = "instock" };
                    Update(added, values);
                    Items(values).Add(added);
                    return new { num_iid = added.NumIID };
                case "item/update":
                    Item item = Find(values);
                    Update(item, values);
                    return new { num_iid = item.NumIID };
                case "item/delete":
                    Item deleted = Find(values);
                    Items(values).Remove(deleted);
                    return new { num_iid = deleted.NumIID };
                case "download/start":
                    return new { key = StartDownload(values) };
                case "download/status":
                    DownloadTask task = Task(values);
                    List<Item> page = task.Pending.Take(PageSize).ToList();
                    task.Pending.RemoveRange(0, page.Count);
                    task.Items.AddRange(page);
                    return new { key = values["key"], code = task.Code, success = task.Items.Count, fail = task.Failed.Count, finished = task.Pending.Count == 0, items = page };
                case "trade/start":
                    Items(values);
                    var trades = new DownloadTask { Code = values["code"] };
                    JToken shopTrades = JObject.Parse(File.ReadAllText(_tradesFile))["shops"][values["nick"]] ?? new JArray();
                    trades.Trades.AddRange(shopTrades.Children<JObject>());
                    string tradeKey = Guid.NewGuid().ToString("N");
                    _state.Tasks[tradeKey] = trades;
                    return new { key = tradeKey };
                case "trade/status":
                    DownloadTask tradeTask = Task(values);
                    List<JObject> tradePage = tradeTask.Trades.Skip(tradeTask.TradesDone).Take(PageSize).ToList();
                    tradeTask.TradesDone += tradePage.Count;
                    return new { key = values["key"], code = tradeTask.Code, success = tradeTask.TradesDone, finished = tradeTask.TradesDone == tradeTask.Trades.Count, trades = tradePage };
                case "download/clear":
                    DownloadTask cleared = Task(values);
                    _state.Tasks.Remove(values["key"]);
                    return new { failed = cleared.Failed };
                default:
                    throw new Refusal("未知的方法" + method);
            }
        }

        /// <summary>
        /// The items of the shop the call names; a call without a session is refused.
        /// </summary>
        private static List<Item> Items(NameValueCollection values)
        {
            if (string.IsNullOrEmpty(values["session"]) || string.IsNullOrEmpty(values["nick"]))
            {
                throw new Refusal("Invalid session: 店铺授权无效");
            }
            List<Item> items;
            if (!_state.Shops.TryGetValue(values["nick"], out items))
            {
                _state.Shops[values["nick"]] = items = new List<Item>();
            }
            return items;
        }

        private static Item Find(NameValueCollection values)
        {
            Item item = Items(values).FirstOrDefault(i => i.NumIID.ToString() == values["num_iid"]);
            if (item == null)
            {
                throw new Refusal("商品" + values["num_iid"] + "不存在");
            }
            return item;
        }

        /// <summary>
        /// Takes the given fields, with Taobao's rules: a title of 1 to 60 bytes (a Chinese character is two),
        /// a price above 0 and at most 100000000, a stock count of 0 or more, status onsale or instock.
        /// </summary>
        private static void Update(Item item, NameValueCollection values)
        {
            string title = values["title"] ?? item.Title;
            if (string.IsNullOrWhiteSpace(title) || title.Sum(c => c < 128 ? 1 : 2) > 60)
            {
                throw new Refusal("标题不能为空且不能超过60个字节（30个汉字）");
            }
            decimal price;
            if (!decimal.TryParse(values["price"] ?? item.Price.ToString(CultureInfo.InvariantCulture), NumberStyles.Number, CultureInfo.InvariantCulture, out price)
                || price <= 0 || price > 100000000)
            {
                throw new Refusal("价格必须大于0且不超过100000000");
            }
            int num;
            if (!int.TryParse(values["num"] ?? item.Num.ToString(), out num) || num < 0)
            {
                throw new Refusal("库存数量不能小于0");
            }
            string status = values["approve_status"] ?? item.ApproveStatus;
            if (status != "onsale" && status != "instock")
            {
                throw new Refusal("商品状态只能为onsale或instock");
            }
            item.Title = title;
            item.Price = price;
            item.Num = num;
            item.OuterID = values["outer_id"] ?? item.OuterID;
            item.ApproveStatus = status;
        }

        /// <summary>
        /// Starts downloading, for the channel in code, the shop's items, or those of num_iids (a comma list)
        /// when given; an asked item the shop does not hold fails. Each status call then downloads the next
        /// page of the pending items and answers them.
        /// </summary>
        private static string StartDownload(NameValueCollection values)
        {
            List<Item> items = Items(values);
            var task = new DownloadTask { Code = values["code"] };
            if (values["num_iids"] == null)
            {
                task.Pending.AddRange(items);
            }
            else
            {
                foreach (string numIID in values["num_iids"].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    Item item = items.FirstOrDefault(i => i.NumIID.ToString() == numIID.Trim());
                    if (item == null)
                    {
                        task.Failed.Add(numIID.Trim());
                    }
                    else
                    {
                        task.Pending.Add(item);
                    }
                }
            }
            string key = Guid.NewGuid().ToString("N");
            _state.Tasks[key] = task;
            return key;
        }

        private static DownloadTask Task(NameValueCollection values)
        {
            DownloadTask task;
            if (values["key"] == null || !_state.Tasks.TryGetValue(values["key"], out task))
            {
                throw new Refusal("下载任务" + values["key"] + "不存在");
            }
            return task;
        }

        private class Item
        {
            [JsonProperty("num_iid")]
            public long NumIID;
            [JsonProperty("title")]
            public string Title;
            [JsonProperty("price")]
            public decimal Price;
            [JsonProperty("num")]
            public int Num;
            [JsonProperty("outer_id")]
            public string OuterID;
            [JsonProperty("approve_status")]
            public string ApproveStatus;
        }

        private class DownloadTask
        {
            public string Code;
            public List<Item> Pending = new List<Item>();
            public List<Item> Items = new List<Item>();
            public List<string> Failed = new List<string>();
            public List<JObject> Trades = new List<JObject>();
            public int TradesDone;
        }

        private class State
        {
            public long LastNumIID = 520000000;
            public Dictionary<string, List<Item>> Shops = new Dictionary<string, List<Item>>();
            public Dictionary<string, DownloadTask> Tasks = new Dictionary<string, DownloadTask>();
        }

        private class Refusal : Exception
        {
            public Refusal(string message)
                : base(message)
            {
            }
        }
    }
}

// Stand-in for WeChat's public-platform API (https://api.weixin.qq.com/): the outside server through which
// the back office reads its public account's followers and sends them messages, menus and delivery notices.
// It answers only the calls the back office's client makes, with WeChat's JSON shapes and error codes, for
// the one account in its data file (AppID, secret and followers; read on every call, so an edited profile is
// what the next call sees). Access tokens it hands out are kept in memory; what is sent to it (text messages,
// menus, delivery notices) is appended to the kept-calls file, one JSON line each.
// Arguments: the URL prefix (http://127.0.0.1:8610/), the data file and the kept-calls file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WeiXinApi
{
    /// <summary>
    /// Requests are served one at a time on the listener thread. Answer re-reads the account file
    /// and calls Handle, which issues tokens for cgi-bin/token, requires a known access_token for
    /// every other path and dispatches on the path. A Refusal raised there becomes an
    /// errcode/errmsg body.
    /// </summary>
    public class Program
    {
        private static readonly HashSet<string> Tokens = new HashSet<string>();

        public static void Main(string[] args)
        {
            string data = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "followers.json");
            Start(args.Length > 0 ? args[0] : "http://127.0.0.1:8610/", data, args.Length > 2 ? args[2] : "weixin-kept.json");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Listens on the prefix and answers calls on a background thread.
        /// </summary>
        public static void Start(string prefix, string dataFile, string keptFile)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("WeChat API stand-in on " + prefix);
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    try
                    {
                        Answer(context, dataFile, keptFile);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                }
            }) { IsBackground = true }.Start();
        }

        private static void Answer(HttpListenerContext context, string dataFile, string keptFile)
        {
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            object answer;
            try
            {
                answer = Handle(context.Request, body, JObject.Parse(File.ReadAllText(dataFile)), keptFile);
            }
            catch (Refusal ex)
            {
                answer = new { errcode = ex.Code, errmsg = ex.Message };
            }
            byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static object Handle(HttpListenerRequest request, string body, JObject account, string keptFile)
        {
            string call = request.Url.AbsolutePath.Trim('/');
            var query = request.QueryString;
            if (call == "cgi-bin/token")
            {
                if (query["grant_type"] != "client_credential")
                {
                    throw new Refusal(40002, "invalid grant_type");
                }
                if (query["appid"] != (string)account["appid"])
                {
                    throw new Refusal(40013, "invalid appid");
                }
                if (query["secret"] != (string)account["secret"])
                {
                    throw new Refusal(40001, "invalid credential, access_token is invalid or not latest");
                }
                string token = Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N");
                lock (Tokens)
                {
                    Tokens.Add(token);
                }
                // Tokens are never removed, so a token issued here stays valid until the process
                // ends. In WeChat, a token lapses after the 7200 seconds given in expires_in.
                return new { access_token = token, expires_in = 7200 };
            }
            lock (Tokens)
            {
                if (query["access_token"] == null || !Tokens.Contains(query["access_token"]))
                {
                    throw new Refusal(40001, "invalid credential, access_token is invalid or not latest");
                }
            }
            var followers = account["followers"].Children<JObject>().ToList();
            switch (call)
            {
                case "cgi-bin/user/get":
                    var openIDs = followers.Select(f => (string)f["openid"]).ToList();
                    if (openIDs.Count == 0)
                    {
                        return new { total = 0, count = 0, next_openid = "" };
                    }
                    // WeChat hands out at most 10000 OpenIDs per call and pages through the rest
                    // with next_openid; this stub returns every follower in one answer.
                    return new { total = openIDs.Count, count = openIDs.Count, data = new { openid = openIDs }, next_openid = openIDs.Last() };
                case "cgi-bin/user/info":
                    JObject follower = Follower(followers, query["openid"]);
                    follower["subscribe"] = 1;
                    return follower;
                case "cgi-bin/message/custom/send":
                    JObject message = Parse(body);
                    Follower(followers, (string)message["touser"]);
                    // Only text messages pass here, with 40008 for any other type, whereas
                    // WeChat's custom send also takes types such as image and news.
                    if ((string)message["msgtype"] != "text")
                    {
                        throw new Refusal(40008, "invalid message type");
                    }
                    if (string.IsNullOrEmpty((string)message.SelectToken("text.content")))
                    {
                        throw new Refusal(44004, "empty content");
                    }
                    return Keep(keptFile, call, message);
                case "cgi-bin/menu/create":
                    JObject menu = Parse(body);
                    int buttons = menu["button"] is JArray ? menu["button"].Count() : 0;
                    if (buttons < 1 || buttons > 3)
                    {
                        throw new Refusal(40016, "invalid button size");
                    }
                    return Keep(keptFile, call, menu);
                case "pay/delivernotify":
                    JObject notice = Parse(body);
                    Follower(followers, (string)notice["openid"]);
                    if (string.IsNullOrEmpty((string)notice["out_trade_no"]))
                    {
                        throw new Refusal(49004, "not match signature");
                    }
                    return Keep(keptFile, call, notice);
                default:
                    throw new Refusal(48001, "api unauthorized");
            }
        }

        private static JObject Follower(List<JObject> followers, string openID)
        {
            JObject follower = followers.FirstOrDefault(f => (string)f["openid"] == openID);
            if (follower == null)
            {
                throw new Refusal(40003, "invalid openid");
            }
            return follower;
        }

        private static JObject Parse(string body)
        {
            try
            {
                return JObject.Parse(body);
            }
            catch (JsonException)
            {
                throw new Refusal(47001, "data format error");
            }
        }

        private static object Keep(string keptFile, string call, JObject body)
        {
            lock (Tokens)
            {
                File.AppendAllText(keptFile, JsonConvert.SerializeObject(new { call, body }) + "\n");
            }
            return new { errcode = 0, errmsg = "ok" };
        }

        private class Refusal : Exception
        {
            public readonly int Code;

            public Refusal(int code, string message)
                : base(message)
            {
                Code = code;
            }
        }
    }
}

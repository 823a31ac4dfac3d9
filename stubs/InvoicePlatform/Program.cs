// Stand-in for the e-invoice platform, which can't be had here: an HttpListener on 127.0.0.1 that
// answers the two calls the plug-in makes, the token and the reversal (冲红).
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace InvoicePlatform
{
    public class Platform : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string userCode;
        private readonly string password;
        private readonly string tag;
        private readonly string entid;
        private readonly HashSet<string> tokens = new HashSet<string>();
        private readonly HashSet<string> reversed = new HashSet<string>();

        public Platform(int port, string userCode, string password, string tag, string entid)
        {
            this.userCode = userCode;
            this.password = password;
            this.tag = tag;
            this.entid = entid;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                string reply = Handle(ctx.Request.Url.AbsolutePath, ctx.Request.QueryString, body);
                Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + ctx.Request.Url.PathAndQuery + " -> " + reply);
                byte[] bytes = Encoding.UTF8.GetBytes(reply);
                ctx.Response.ContentType = "application/json";
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        private string Handle(string path, NameValueCollection query, string body)
        {
            JObject req;
            try
            {
                req = JObject.Parse(body);
            }
            catch (JsonException)
            {
                return Refuse("1001", "请求不是JSON");
            }
            if (path == "/token")
            {
                if ((string)req["userCode"] != userCode || (string)req["password"] != password || (string)req["tag"] != tag)
                {
                    return Refuse("1002", "用户名、密码或TAG错误");
                }
                string token = Guid.NewGuid().ToString("N");
                tokens.Add(token);
                return Reply(new JObject { ["access_token"] = token });
            }
            if (path != "/api" || query["method"] != "roc-inv-cus.invoiceapi.reverse")
            {
                return Refuse("1000", "不支持的方法");
            }
            if (query["token"] == null || !tokens.Contains(query["token"]))
            {
                return Refuse("1003", "token无效");
            }
            JObject data;
            try
            {
                data = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String((string)req["data"])));
            }
            catch (Exception)
            {
                return Refuse("1004", "data无法解析");
            }
            string sheetid = (string)data["sheetid"];
            if ((string)data["entid"] != entid)
            {
                return Refuse("1005", "企业编号错误");
            }
            if (string.IsNullOrEmpty(sheetid) || string.IsNullOrEmpty((string)data["refsheetid"]))
            {
                return Refuse("1006", "单号不能为空");
            }
            if (!reversed.Add(sheetid))
            {
                return Refuse("1007", "发票[" + sheetid + "]已冲红");
            }
            return Reply(new JObject { ["code"] = "0", ["message"] = "发票[" + sheetid + "]冲红成功" });
        }

        private static string Reply(JObject data)
        {
            return new JObject { ["returncode"] = "0", ["data"] = data }.ToString(Formatting.None);
        }

        private static string Refuse(string code, string message)
        {
            return new JObject { ["returncode"] = code, ["returnmsg"] = message }.ToString(Formatting.None);
        }
    }

    public class Program
    {
        /// <summary>
        /// Options: --port, --usercode, --password, --tag, --entid; the defaults match row 812 of
        /// stubs/db-up.sh.
        /// </summary>
        public static void Main(string[] args)
        {
            Dictionary<string, string> opts = new Dictionary<string, string>()
            {
                ["--port"] = "5812", ["--usercode"] = "POS001", ["--password"] = "secret", ["--tag"] = "TAG01", ["--entid"] = "ENT001"
            };
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                opts[args[i]] = args[i + 1];
            }
            using (new Platform(int.Parse(opts["--port"]), opts["--usercode"], opts["--password"], opts["--tag"], opts["--entid"]))
            {
                Console.WriteLine("invoice platform stand-in on http://127.0.0.1:" + opts["--port"] + "/");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}

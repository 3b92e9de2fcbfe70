// Stands in for the game's server (and the outside time services and ad attribution callbacks) on this machine.
// The game reaches it through http_proxy, so requests for any host arrive here; they are routed by path
// (and by host for the outside services). State lives in memory; every answer is computed from it.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServerStub
{
    public sealed class User
    {
        public int Id;
        public string Code;
        public string Token;
        public string Nickname;
        /// <summary>What the game stored with v2/game/data/set (Level, Diamond, Life, ...).</summary>
        public JsonObject GameData = new JsonObject { ["Level"] = "", ["Diamond"] = 0, ["Life"] = 0 };
        /// <summary>Watched videos per counter since the last withdrawal ("csj_cb" keeps counting).</summary>
        public Dictionary<string, int> Videos = new Dictionary<string, int>
        {
            ["csj_cb"] = 0, ["csj"] = 0, ["solnenex"] = 0, ["ylh"] = 0, ["ks"] = 0, ["sig"] = 0, ["oneway"] = 0, ["klevin"] = 0
        };
        public List<DateTime> Verifies = new List<DateTime>();
        /// <summary>Passports handed out and not used yet, with their expiry.</summary>
        public Dictionary<string, DateTime> Passports = new Dictionary<string, DateTime>();
    }

    public sealed class Withdrawal
    {
        public string Token;
        public string OrderNo;
        public int Fee;
        public string Desc;
        public DateTime Time;
    }

    public sealed class RecommendApp
    {
        public int Id;
        public string Name;
        public int Size;
        public int Players;
        public string Comment;
        public int Order;
    }

    public sealed class GameServer : IDisposable
    {
        public int Port { get; private set; }
        /// <summary>Lock this while reading or changing the state from another thread.</summary>
        public readonly object Sync = new object();
        public Func<DateTime> Clock = () => DateTime.Now;
        public Action<string> Log = s => Console.WriteLine("[GameServer] " + s);

        /// <summary>Served by conf/get/lywy. An empty zcwzqDownLoadUrl is served as this server's /apk/update.apk.</summary>
        public Dictionary<string, object> Config = new Dictionary<string, object>
        {
            ["ttRank"] = 8, ["wnRank"] = 7, ["gdtRank"] = 6, ["ksRank"] = 5, ["sigRank"] = 4, ["owRank"] = 3, ["kvRank"] = 2, ["toponRank"] = 1,
            ["ttNum"] = 3, ["wnNum"] = 5, ["gdtNum"] = 1, ["ksNum"] = 1, ["sigNum"] = 1, ["owNum"] = 1, ["kvNum"] = 1, ["toponNum"] = 1,
            ["ttTime"] = 3600, ["wnTime"] = 3600, ["gdtTime"] = 3600, ["ksTime"] = 3600, ["sigTime"] = 3600, ["owTime"] = 3600, ["kvTime"] = 3600, ["toponTime"] = 3600,
            ["jfCoin"] = 10000,
            ["downTask"] = "1-1-0",
            ["coinFactor"] = 1, ["coinFactor50"] = 1,
            ["adUp"] = 0, ["kvInter"] = 1, ["adFeed"] = 1, ["adFeedNum"] = 10,
            ["levelFactor"] = "1_0_3_0_10_20_0_30_0",
            ["coin5_20"] = "30_32", ["coin20_50"] = "25_27", ["coin50"] = "22_24",
            ["kvTimeMax1"] = 20, ["kvTimeMax"] = 15, ["BubbleMax"] = 50, ["adsnytime"] = 14,
            ["needVersions"] = "",
            ["zcwzqDownLoadUrl"] = "",
        };
        public string NeedVersions
        {
            get { return Config["needVersions"] + ""; }
            set { Config["needVersions"] = value; }
        }
        /// <summary>passport/verify: ad_platform -> counter name.</summary>
        public Dictionary<int, string> PlatformCounters = new Dictionary<int, string>
        {
            [1] = "csj", [2] = "solnenex", [3] = "ylh", [4] = "oneway", [5] = "klevin", [6] = "sig", [7] = "ks"
        };
        public int MaxVerifiesPerDay = 35;
        public int MaxWithdrawalsPerDay = 3;

        public List<User> Users = new List<User>();
        public List<Withdrawal> Withdrawals = new List<Withdrawal>();
        public List<RecommendApp> Apps = new List<RecommendApp>
        {
            new RecommendApp { Id = 1, Name = "方块消除", Size = 35, Players = 12000, Comment = "简单好玩", Order = 1 },
            new RecommendApp { Id = 2, Name = "成语接龙", Size = 28, Players = 8600, Comment = "益智休闲", Order = 2 },
            new RecommendApp { Id = 3, Name = "FindDifferences", Size = 40, Players = 5000, Comment = "找不同", Order = 3 },
        };
        /// <summary>stat/newuser: device_id -> ad token; stat/incview: ad token -> views.</summary>
        public Dictionary<string, string> AdTokens = new Dictionary<string, string>();
        public Dictionary<string, int> AdViews = new Dictionary<string, int>();
        public int ApkDownloads;

        HttpListener listener;
        Thread thread;

        public GameServer(int port)
        {
            Port = port;
        }

        public User FindUser(string token)
        {
            lock (Sync)
            {
                return string.IsNullOrEmpty(token) ? null : Users.Find(u => u.Token == token);
            }
        }

        public void Start()
        {
            foreach (string host in new[] { "*", "+", "127.0.0.1" })
            {
                listener = new HttpListener();
                listener.Prefixes.Add("http://" + host + ":" + Port + "/");
                try
                {
                    listener.Start();
                    break;
                }
                catch (HttpListenerException)
                {
                    listener.Close();
                    if (host == "127.0.0.1")
                    {
                        throw;
                    }
                }
            }
            thread = new Thread(Loop) { IsBackground = true, Name = "GameServer" };
            thread.Start();
        }

        public void Stop()
        {
            if (listener != null)
            {
                listener.Close();
                listener = null;
            }
        }

        public void Dispose()
        {
            Stop();
        }

        void Loop()
        {
            HttpListener l = listener;
            while (l.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = l.GetContext();
                }
                catch (Exception)
                {
                    break;
                }
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            HttpListenerRequest req = ctx.Request;
            string host = (req.UserHostName ?? req.Url.Host).Split(':')[0].ToLowerInvariant();
            string path = req.Url.AbsolutePath.Trim('/');
            string body;
            using (StreamReader r = new StreamReader(req.InputStream, Encoding.UTF8))
            {
                body = r.ReadToEnd();
            }
            Dictionary<string, string> args = Args(req, body);
            string token = req.Headers["Authorization"];
            if (string.IsNullOrEmpty(token) && args.ContainsKey("token"))
            {
                token = args["token"];
            }
            string baseUrl = "http://" + (req.UserHostName ?? req.Url.Authority);
            int status = 200;
            string type = "application/json;charset=utf-8";
            byte[] bytes;
            try
            {
                lock (Sync)
                {
                    if (host == "quan.suning.com" && path == "getSysTime.do")
                    {
                        DateTime now = Clock();
                        bytes = Text(new JsonObject { ["sysTime2"] = now.ToString("yyyy-MM-dd HH:mm:ss"), ["sysTime1"] = now.ToString("yyyyMMddHHmmss") });
                    }
                    else if (host == "www.baidu.com")
                    {
                        type = "text/html;charset=utf-8";
                        bytes = Encoding.UTF8.GetBytes("<html><body>time</body></html>");
                    }
                    else if (host == "callback.example")
                    {
                        bytes = Text(new JsonObject { ["code"] = 0, ["msg"] = "ok" });
                    }
                    else if ((path.StartsWith("avatar/") || path.StartsWith("icon/")) && path.EndsWith(".png"))
                    {
                        type = "image/png";
                        bytes = Png(Seed(path));
                    }
                    else if (path.EndsWith(".apk"))
                    {
                        ApkDownloads++;
                        type = "application/vnd.android.package-archive";
                        bytes = Encoding.ASCII.GetBytes("PK\u0003\u0004apk:" + path);
                    }
                    else
                    {
                        JsonObject answer = Api(path, args, token, baseUrl);
                        if (answer == null)
                        {
                            status = 404;
                            type = "text/plain";
                            bytes = Encoding.UTF8.GetBytes("not found");
                        }
                        else
                        {
                            bytes = Text(answer);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                status = 500;
                type = "text/plain";
                bytes = Encoding.UTF8.GetBytes(e.ToString());
            }
            Log(req.HttpMethod + " " + host + "/" + path + " " + body + " -> " + status + " " + (type.StartsWith("application/json") ? Encoding.UTF8.GetString(bytes) : bytes.Length + " bytes"));
            try
            {
                HttpListenerResponse res = ctx.Response;
                res.StatusCode = status;
                res.ContentType = type;
                res.Headers["Date"] = Clock().ToUniversalTime().ToString("r");
                res.ContentLength64 = bytes.Length;
                res.OutputStream.Write(bytes, 0, bytes.Length);
                res.Close();
            }
            catch (Exception e)
            {
                Log("write failed: " + e.Message);
            }
        }

        /// <summary>The game's API, routed by path whatever the host. Null: unknown path.</summary>
        JsonObject Api(string path, Dictionary<string, string> args, string token, string baseUrl)
        {
            DateTime now = Clock();
            User user = FindUser(token);
            switch (path)
            {
                case "v2/wx/app/login":
                    {
                        string code = Arg(args, "code");
                        if (code == "")
                        {
                            return Reply(0, "code missing", null);
                        }
                        User u = Users.Find(x => x.Code == code);
                        if (u == null)
                        {
                            u = new User { Id = Users.Count + 1, Code = code, Token = Guid.NewGuid().ToString("N") };
                            u.Nickname = "玩家" + u.Id;
                            Users.Add(u);
                        }
                        JsonObject data = Counters(u);
                        data["token"] = u.Token;
                        data["nickname"] = u.Nickname;
                        data["avatar"] = baseUrl + "/avatar/" + u.Id + ".png";
                        data["game_data"] = GameData(u, now);
                        return Reply(1, "ok", data);
                    }
                case "v2/game/data/set":
                    {
                        if (user == null)
                        {
                            return Reply(0, "token invalid", null);
                        }
                        JsonObject posted = ParseObject(args);
                        foreach (KeyValuePair<string, JsonNode> kv in posted)
                        {
                            user.GameData[kv.Key] = kv.Value == null ? null : kv.Value.DeepClone();
                        }
                        return Reply(1, "ok", GameData(user, now));
                    }
                case "v2/game/data/get":
                    return user == null ? Reply(0, "token invalid", null) : Reply(1, "ok", GameData(user, now));
                case "conf/get/lywy":
                    {
                        JsonObject data = JsonSerializer.SerializeToNode(Config).AsObject();
                        if (Config["zcwzqDownLoadUrl"] + "" == "")
                        {
                            data["zcwzqDownLoadUrl"] = baseUrl + "/apk/update.apk";
                        }
                        return Reply(1, "ok", data);
                    }
                case "passport":
                    {
                        if (user == null)
                        {
                            return Reply(0, "token invalid", null);
                        }
                        int minutes;
                        if (!int.TryParse(Arg(args, "expire_in"), out minutes))
                        {
                            minutes = 18;
                        }
                        string passport = Guid.NewGuid().ToString("N");
                        user.Passports[passport] = now.AddMinutes(minutes);
                        return Reply(1, "ok", new JsonObject { ["passport"] = passport, ["expire_in"] = minutes });
                    }
                case "passport/verify":
                    {
                        if (user == null)
                        {
                            return Reply(0, "token invalid", null);
                        }
                        string passport = Arg(args, "passport");
                        if (!user.Passports.ContainsKey(passport) || user.Passports[passport] < now)
                        {
                            return Reply(0, "passport invalid", null);
                        }
                        user.Passports.Remove(passport);
                        int platform;
                        int.TryParse(Arg(args, "ad_platform"), out platform);
                        if (!PlatformCounters.ContainsKey(platform))
                        {
                            return Reply(0, "ad_platform invalid", null);
                        }
                        if (user.Verifies.FindAll(t => t.Date == now.Date).Count >= MaxVerifiesPerDay)
                        {
                            return Reply(0, "今日视频次数已达上限", null);
                        }
                        string counter = PlatformCounters[platform];
                        user.Videos[counter]++;
                        if (counter == "csj")
                        {
                            user.Videos["csj_cb"]++;
                        }
                        user.Verifies.Add(now);
                        return Reply(1, "ok", Counters(user));
                    }
                case "v8/qywx/pay":
                    {
                        int fee;
                        int.TryParse(Arg(args, "fee"), out fee);
                        string order = Arg(args, "pay_order_no");
                        string refusal = null;
                        if (user == null)
                        {
                            refusal = "请先登录";
                        }
                        else if (fee <= 0)
                        {
                            refusal = "金额错误";
                        }
                        else if (order == "" || Withdrawals.Exists(w => w.OrderNo == order))
                        {
                            refusal = "订单号重复";
                        }
                        else if (Withdrawals.FindAll(w => w.Token == user.Token && w.Time.Date == now.Date).Count >= MaxWithdrawalsPerDay)
                        {
                            refusal = "今日提现次数已达上限";
                        }
                        if (!string.IsNullOrEmpty(refusal))
                        {
                            return Reply(0, refusal, null);
                        }
                        Withdrawals.Add(new Withdrawal { Token = user.Token, OrderNo = order, Fee = fee, Desc = Arg(args, "desc"), Time = now });
                        int diamond;
                        int.TryParse(user.GameData["Diamond"] + "", out diamond);
                        user.GameData["Diamond"] = Math.Max(0, diamond - fee * 100);
                        int life;
                        int.TryParse(user.GameData["Life"] + "", out life);
                        user.GameData["Life"] = life + 1;
                        foreach (string key in new List<string>(user.Videos.Keys))
                        {
                            if (key != "csj_cb")
                            {
                                user.Videos[key] = 0;
                            }
                        }
                        return Reply(1, "ok", new JsonObject { ["pay_order_no"] = order, ["fee"] = fee });
                    }
                case "v2/qywx/query":
                    {
                        if (user == null)
                        {
                            return Reply(0, "token invalid", null);
                        }
                        JsonArray list = new JsonArray();
                        int total = 0;
                        foreach (Withdrawal w in Withdrawals.FindAll(x => x.Token == user.Token))
                        {
                            list.Add(new JsonObject { ["pay_order_no"] = w.OrderNo, ["fee"] = w.Fee, ["desc"] = w.Desc, ["time_fmt"] = w.Time.ToString("yyyy-MM-dd HH:mm:ss") });
                            total += w.Fee;
                        }
                        return Reply(1, "ok", new JsonObject { ["list"] = list, ["total"] = total });
                    }
                case "stat/newuser":
                    {
                        string device = Arg(args, "device_id");
                        if (!AdTokens.ContainsKey(device))
                        {
                            AdTokens[device] = Guid.NewGuid().ToString("N");
                        }
                        return Reply(1, "ok", new JsonObject { ["token"] = AdTokens[device] });
                    }
                case "stat/incview":
                    {
                        string adToken = Arg(args, "token");
                        if (!AdTokens.ContainsValue(adToken))
                        {
                            return Reply(0, "token invalid", null);
                        }
                        AdViews[adToken] = (AdViews.ContainsKey(adToken) ? AdViews[adToken] : 0) + 1;
                        return Reply(1, "ok", new JsonObject { ["views"] = AdViews[adToken] });
                    }
                case "ts":
                    return Reply(1, "ok", new JsonObject { ["ts"] = (int)new DateTimeOffset(now).ToUnixTimeSeconds() });
                case "v1/apprecommend":
                    {
                        JsonArray list = new JsonArray();
                        foreach (RecommendApp a in Apps)
                        {
                            list.Add(new JsonObject
                            {
                                ["id"] = a.Id, ["name"] = a.Name, ["icon_url"] = baseUrl + "/icon/" + a.Id + ".png", ["size"] = a.Size,
                                ["players_number"] = a.Players, ["download_url"] = baseUrl + "/apk/app" + a.Id + ".apk",
                                ["user_comment"] = a.Comment, ["order"] = a.Order
                            });
                        }
                        JsonObject reply = Reply(1, "ok", null);
                        reply["data"] = list;
                        return reply;
                    }
            }
            return null;
        }

        JsonObject GameData(User u, DateTime now)
        {
            JsonObject data = u.GameData.DeepClone().AsObject();
            List<Withdrawal> mine = Withdrawals.FindAll(w => w.Token == u.Token);
            data["WithdrawalCntToday"] = mine.FindAll(w => w.Time.Date == now.Date).Count;
            data["HasWithdrawal"] = mine.Count > 0 ? 1 : 0;
            return data;
        }

        JsonObject Counters(User u)
        {
            JsonObject data = new JsonObject();
            foreach (KeyValuePair<string, int> kv in u.Videos)
            {
                data["video_times_" + kv.Key] = kv.Value;
            }
            data["max_verifies_per_day"] = MaxVerifiesPerDay;
            return data;
        }

        static JsonObject Reply(int status, string message, JsonNode data)
        {
            return new JsonObject { ["status"] = status, ["code"] = status == 1 ? 0 : 400, ["message"] = message, ["data"] = data ?? new JsonObject() };
        }

        static byte[] Text(JsonNode node)
        {
            return Encoding.UTF8.GetBytes(node.ToJsonString(new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
        }

        static string Arg(Dictionary<string, string> args, string name)
        {
            return args.ContainsKey(name) ? args[name] : "";
        }

        /// <summary>Query string plus the body, which may be JSON or a form; values as text ("__json" keeps a JSON body).</summary>
        static Dictionary<string, string> Args(HttpListenerRequest req, string body)
        {
            Dictionary<string, string> args = new Dictionary<string, string>();
            foreach (string key in req.QueryString.AllKeys)
            {
                if (key != null)
                {
                    args[key] = req.QueryString[key];
                }
            }
            string trimmed = body.Trim();
            if (trimmed.StartsWith("{"))
            {
                try
                {
                    foreach (KeyValuePair<string, JsonNode> kv in JsonNode.Parse(trimmed).AsObject())
                    {
                        args[kv.Key] = kv.Value == null ? "" : (kv.Value.GetValueKind() == JsonValueKind.String ? kv.Value.GetValue<string>() : kv.Value.ToJsonString());
                    }
                    args["__json"] = trimmed;
                    return args;
                }
                catch (JsonException)
                {
                }
            }
            foreach (string pair in trimmed.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                args[key] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
            }
            return args;
        }

        /// <summary>The posted fields as JSON: the JSON body itself, or the form fields as text.</summary>
        static JsonObject ParseObject(Dictionary<string, string> args)
        {
            if (args.ContainsKey("__json"))
            {
                return JsonNode.Parse(args["__json"]).AsObject();
            }
            JsonObject o = new JsonObject();
            foreach (KeyValuePair<string, string> kv in args)
            {
                if (kv.Key != "token")
                {
                    o[kv.Key] = kv.Value;
                }
            }
            return o;
        }

        static int Seed(string text)
        {
            int seed = 17;
            foreach (char c in text)
            {
                seed = seed * 31 + c;
            }
            return seed;
        }

        /// <summary>A small valid 16x16 PNG of one colour picked from the seed.</summary>
        static byte[] Png(int seed)
        {
            const int size = 16;
            byte[] raw = new byte[size * (1 + size * 3)];
            for (int y = 0; y < size; y++)
            {
                int row = y * (1 + size * 3);
                for (int x = 0; x < size; x++)
                {
                    raw[row + 1 + x * 3] = (byte)(seed >> 16);
                    raw[row + 2 + x * 3] = (byte)(seed >> 8);
                    raw[row + 3 + x * 3] = (byte)seed;
                }
            }
            MemoryStream idat = new MemoryStream();
            using (ZLibStream z = new ZLibStream(idat, CompressionLevel.Optimal, true))
            {
                z.Write(raw, 0, raw.Length);
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            Chunk(png, "IHDR", new byte[] { 0, 0, 0, size, 0, 0, 0, size, 8, 2, 0, 0, 0 });
            Chunk(png, "IDAT", idat.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            head[0] = (byte)(data.Length >> 24);
            head[1] = (byte)(data.Length >> 16);
            head[2] = (byte)(data.Length >> 8);
            head[3] = (byte)data.Length;
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            crc = ~crc;
            s.Write(new byte[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc }, 0, 4);
        }
    }
}

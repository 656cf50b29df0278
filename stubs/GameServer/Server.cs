// Stand-in for the game's servers (server list, config download, account, notice, game login and requests, chat), 127.0.0.1 only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
    public class Server
    {
        public readonly string BaseUrl;        // http://127.0.0.1:<port>/
        public readonly ConfigDb Config;
        public int ServerStatus = 1;           // status of the one game server in the list (4 = maintenance)
        public int IsValid = 1;                // 0: the client must update
        public readonly Accounts Accounts = new Accounts();
        public readonly Players Players = new Players();
        public readonly GameRequests Requests;
        public readonly Chat Chat;
        HttpListener listener;
        const string GamePath = "/dota/3/game/index.php/";   // the game server's url in the list, as RequestApi extends it
        const string Notice = "欢迎来到本地测试服务器。";
        const int ChatSeconds = 10;            // seconds between a player's chat lines, and between trumpet messages
        public readonly List<string> PlatformMessages = new List<string>();   // the MOMO platform's customer service and shares: "world_id,text,file"

        public Server(string assetsDir, int port)
        {
            BaseUrl = "http://127.0.0.1:" + port + "/";
            Config = new ConfigDb(Path.Combine(assetsDir, "StreamingAssets", "dota_config.sql"));
            Requests = new GameRequests(Config, Players);
            Chat = new Chat(Program.SettingPort(assetsDir, "pomelo"), (user, token) => {
                Player p = Players.Get(user);
                return p != null && p.Role != 0 && Accounts.Find(p.AccountId.ToString(), token) != null; });
        }

        public void Start()
        {
            listener = new HttpListener();
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            new Thread(() => { while (listener.IsListening) { try { Handle(listener.GetContext()); } catch (Exception) { } } }) { IsBackground = true }.Start();
            Chat.Start();
        }

        public void Stop() { listener.Close(); Chat.Stop(); }

        void Handle(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath;
            var form = new Dictionary<string, string>();
            if (ctx.Request.HasEntityBody)
                foreach (string pair in new StreamReader(ctx.Request.InputStream).ReadToEnd().Split('&'))
                {
                    string[] kv = pair.Split('=', 2);
                    if (kv[0] != "") form[Uri.UnescapeDataString(kv[0].Replace('+', ' '))] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : "";
                }
            byte[] body;
            int code = 200;
            try
            {
                if (path.StartsWith("/game/srvList_")) body = Json(ServerList());
                else if (path == "/game/configFiles/dota_config_" + Config.Version + ".zip") body = Config.Zip;
                else if (path == "/localdns.txt") body = Json(new Dictionary<string, object> { ["data"] = new Dictionary<string, string>() }); // backup host->ip map: the stand-in has no domain names
                else if (path == "/game/login/User/signin/") body = Json(Accounts.SignIn(Get(form, "email"), Get(form, "password")));
                else if (path == "/game/login/Platform/message/") { lock (PlatformMessages) PlatformMessages.Add(Get(form, "world_id") + "," + Get(form, "text") + "," + Get(form, "file")); body = Json(new Dictionary<string, object> { ["r"] = 0 }); }
                else if (path == "/game/login/User/guest/") body = Json(Accounts.Guest(Get(form, "guest")));
                else if (path == "/game/index.php/notice/index/") body = Encoding.UTF8.GetBytes(form.ContainsKey("ids") ? Bulletins(form["ids"]) : Notice);
                else if (path == GamePath + "User/login/") body = Json(GameLogin(form));
                else if (path == GamePath + "Request/unpack/") body = Json(Unpack(form));
                else if (path == GamePath + "Equip/info/") body = Json(Players.Get(Get(form, "player_id")) is Player p && Accounts.Find(p.AccountId.ToString(), Get(form, "token")) != null ? Requests.EquipInfo(p) : new Dictionary<string, object> { ["r"] = "1" });
                else { code = 404; body = Encoding.UTF8.GetBytes("not found"); }
            }
            catch (Exception e) { Console.WriteLine("game server: " + path + ": " + e); code = 500; body = Encoding.UTF8.GetBytes("error"); }
            ctx.Response.StatusCode = code;
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
        }

        public static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };   // Chinese text as it is
        static byte[] Json(object o) { return JsonSerializer.SerializeToUtf8Bytes(o, JsonOptions); }

        static string Get(Dictionary<string, string> form, string key) { return form.TryGetValue(key, out string v) ? v : null; }

        // bulletins not among the ids the client has read ("-1" = none read): LitJson [{"Id","biaoti","neirong"}], or "-1" if none
        static string Bulletins(string ids)
        {
            if (Array.IndexOf(ids.Split(','), "1") >= 0) return "-1";
            return JsonSerializer.Serialize(new[] { new Dictionary<string, object> { ["Id"] = 1, ["biaoti"] = "公告", ["neirong"] = Notice } }, JsonOptions);
        }

        // User/login/ (token, user_id, sig, version, plat): {"r":"0","d":{player_id, role ("0" = none yet), login data},"config":{..}}; r "2" = not signed in
        object GameLogin(Dictionary<string, string> form)
        {
            Account a = Accounts.Find(Get(form, "user_id"), Get(form, "token"));
            if (a == null) return new Dictionary<string, object> { ["r"] = "2" };
            a.LastSrv = 1;
            Player p = Players.ForAccount(a.Id);
            return new Dictionary<string, object> { ["r"] = "0", ["d"] = p.Values(), ["config"] = new Dictionary<string, object> {
                ["world_time"] = Player.Now(), ["is_open_coupon"] = 1, ["is_open_link"] = 0, ["today_speak_times"] = p.Chat, ["is_join_union"] = p.Union == null ? 0 : 1,
                ["ChatTime"] = ChatSeconds, ["XiaolabaTime"] = ChatSeconds } };
        }

        // Request/unpack/ (token, player_id, pack): r 1 = not this player's login
        object Unpack(Dictionary<string, string> form)
        {
            Player p = Players.Get(Get(form, "player_id"));
            if (p == null || Accounts.Find(p.AccountId.ToString(), Get(form, "token")) == null) return new Dictionary<string, object> { ["r"] = 1 };
            return Requests.Unpack(p, Get(form, "pack") ?? "[]");
        }

        object ServerList()
        {
            var d = new Dictionary<string, object> {
                ["md5"] = Config.Md5, ["ver"] = Config.Version,
                ["file"] = BaseUrl + "game/configFiles/dota_config_" + Config.Version + ".zip",
                ["isValid"] = IsValid, ["clientUrl"] = BaseUrl,
                ["srv"] = new[] { new Dictionary<string, object> { ["server_id"] = 1, ["name"] = "127.0.0.1", ["url"] = BaseUrl + "dota/3/", ["status"] = ServerStatus.ToString() } } };
            return new Dictionary<string, object> { ["msg"] = new[] { new Dictionary<string, object> { ["i"] = "srvList", ["d"] = d } } };
        }
    }
}

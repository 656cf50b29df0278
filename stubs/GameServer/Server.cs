// Stand-in for the game's HTTP servers (server list, config download; later account and game requests), 127.0.0.1 only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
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
        HttpListener listener;

        public Server(string assetsDir, int port)
        {
            BaseUrl = "http://127.0.0.1:" + port + "/";
            Config = new ConfigDb(Path.Combine(assetsDir, "StreamingAssets", "dota_config.sql"));
        }

        public void Start()
        {
            listener = new HttpListener();
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            new Thread(() => { while (listener.IsListening) { try { Handle(listener.GetContext()); } catch (Exception) { } } }) { IsBackground = true }.Start();
        }

        public void Stop() { listener.Close(); }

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
            if (path.StartsWith("/game/srvList_")) body = Json(ServerList());
            else if (path == "/game/configFiles/dota_config_" + Config.Version + ".zip") body = Config.Zip;
            else { code = 404; body = Encoding.UTF8.GetBytes("not found"); }
            ctx.Response.StatusCode = code;
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
        }

        static byte[] Json(object o) { return JsonSerializer.SerializeToUtf8Bytes(o); }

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

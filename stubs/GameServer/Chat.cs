// Stand-in for the game's Pomelo chat servers: gate and connector, one JSON object per line over TCP (wire of stubs/Plugins/Pomelo.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
    public class Chat
    {
        class Conn { public TcpClient Tcp; public StreamWriter W; public string User; public HashSet<string> Rooms = new HashSet<string>(); }

        public readonly int GatePort, ConnectorPort;
        readonly Func<string, string, bool> canEnter;     // (username = world id, token): may this player enter
        readonly List<TcpListener> listeners = new List<TcpListener>();
        readonly List<Conn> conns = new List<Conn>();

        public Chat(int gatePort, Func<string, string, bool> canEnter)
        {
            GatePort = gatePort;
            ConnectorPort = gatePort + 1;
            this.canEnter = canEnter;
        }

        public void Start() { Listen(GatePort, true); Listen(ConnectorPort, false); }

        public void Stop()
        {
            foreach (var l in listeners) l.Stop();
            lock (conns) foreach (var c in conns) c.Tcp.Close();
        }

        void Listen(int port, bool gate)
        {
            var l = new TcpListener(IPAddress.Loopback, port);
            l.Start();
            listeners.Add(l);
            new Thread(() => { try { while (true) { var c = new Conn { Tcp = l.AcceptTcpClient() }; new Thread(() => Serve(c, gate)) { IsBackground = true }.Start(); } } catch (Exception) { } }) { IsBackground = true }.Start();
        }

        // request {"id","route","body"} -> reply {"id","body"}; notify {"route","body"} has no reply
        void Serve(Conn c, bool gate)
        {
            lock (conns) conns.Add(c);
            try
            {
                var s = c.Tcp.GetStream();
                c.W = new StreamWriter(s, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
                var reader = new StreamReader(s, Encoding.UTF8);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    JsonElement m;
                    try { m = JsonDocument.Parse(line).RootElement; } catch (JsonException) { continue; }
                    int id = m.TryGetProperty("id", out var ie) && ie.ValueKind == JsonValueKind.Number ? ie.GetInt32() : 0;
                    string route = m.TryGetProperty("route", out var re) ? re.GetString() : "";
                    m.TryGetProperty("body", out var body);
                    object reply = gate ? Gate(route) : Connector(c, route, body);
                    if (id > 0) Send(c, new Dictionary<string, object> { ["id"] = id, ["body"] = reply });
                }
            }
            catch (Exception) { }
            lock (conns) conns.Remove(c);
            c.Tcp.Close();
        }

        object Gate(string route)
        {
            if (route == "gate.gateHandler.queryEntry") return new Dictionary<string, object> { ["code"] = 200, ["host"] = "127.0.0.1", ["port"] = ConnectorPort };
            return Code(500);
        }

        // rooms: world = rid (the server id), union = rid_unionId
        object Connector(Conn c, string route, JsonElement b)
        {
            string user = Str(b, "username"), rid = Str(b, "rid");
            lock (conns)
            {
                switch (route)
                {
                    case "connector.entryHandler.enter":
                        if (!canEnter(user, Str(b, "token"))) return Code(500);
                        c.User = user;
                        c.Rooms.Add(rid);
                        return Code(200);
                    case "connector.entryHandler.enterUnion":
                        if (c.User == null || user != c.User) return Code(500);
                        c.Rooms.Add(rid + "_" + Str(b, "unionId"));
                        return Code(200);
                    case "connector.entryHandler.leaveUnion":
                        c.Rooms.Remove(rid + "_" + Str(b, "unionId"));
                        return Code(200);
                    case "chat.chatHandler.send":
                        if (c.User == null || !c.Rooms.Contains(rid)) return Code(500);
                        var push = new Dictionary<string, object> { ["route"] = "onChat", ["body"] = new Dictionary<string, object> {
                            ["nickName"] = Str(b, "nickName"), ["msg"] = Str(b, "content"), ["id"] = rid, ["lvl"] = Str(b, "lvl"), ["job"] = Str(b, "job") } };
                        foreach (var o in conns) if (o.Rooms.Contains(rid)) Send(o, push);
                        return Code(200);
                }
            }
            Console.WriteLine("chat server: unknown route " + route);
            return Code(500);
        }

        static Dictionary<string, object> Code(int code) { return new Dictionary<string, object> { ["code"] = code }; }

        static string Str(JsonElement b, string key)
        {
            if (b.ValueKind != JsonValueKind.Object || !b.TryGetProperty(key, out var v)) return "";
            return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
        }

        static void Send(Conn c, object msg)
        {
            string line = JsonSerializer.Serialize(msg, Server.JsonOptions);
            lock (c) { try { c.W?.WriteLine(line); } catch (Exception) { } }
        }
    }
}

// Stand-in for the game's servers: `dotnet run --project stubs/GameServer` serves the ports that the game's settings file names.
using System;
using System.IO;
using System.Linq;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static string FindAssets()
        {
            string env = Environment.GetEnvironmentVariable("GAME_ASSETS");
            if (!string.IsNullOrEmpty(env)) return env;
            for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "Assets", "StreamingAssets"))) return Path.Combine(d.FullName, "Assets");
            throw new DirectoryNotFoundException("Assets/StreamingAssets");
        }

        // the port of a setting's URL in updateSrvIP.txt, e.g. server_list=http://127.0.0.1:18500/...
        public static int SettingPort(string assets, string key)
        {
            string line = File.ReadAllLines(Path.Combine(assets, "StreamingAssets", "updateSrvIP.txt")).First(l => l.StartsWith(key + "="));
            string hostPort = line.Substring(key.Length + 1).Replace("http://", "").Split('/')[0];
            return int.Parse(hostPort.Split(':')[1]);
        }

        public static void Main(string[] args)
        {
            string assets = FindAssets();
            var server = new Server(assets, SettingPort(assets, "server_list"));
            server.Start();
            Console.WriteLine("game server stand-in on " + server.BaseUrl + " (config " + server.Config.Version + ")");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}

// Test helper: each game test runs in a fresh load context, so the game's singletons start anew, against one
// server stand-in on 127.0.0.1 shared by all tests; the game's files go to a fresh persistent folder.
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class GameRun
{
    static readonly string[] fresh = { "Game", "UnityEngine", "Plugins", "UnityPlayer", "Game.Tests" };

    class Context : AssemblyLoadContext
    {
        /// <summary>
        /// Collectible, so Unload can free the test's copy of the game.
        /// </summary>
        public Context() : base("game", true) { }
        protected override Assembly Load(AssemblyName name)
        {
            if (Array.IndexOf(fresh, name.Name) < 0) return null;
            return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
        }
    }

    public static GameServer.Server Server
    {
        get
        {
            // The server lives in AppDomain data rather than a static field: GameRun itself is
            // reloaded per context, so its statics are not shared.
            lock (typeof(GameServer.Server))
            {
                GameServer.Server s = (GameServer.Server)AppDomain.CurrentDomain.GetData("game.server");
                if (s != null) return s;
                string assets = GameServer.Program.FindAssets();
                s = new GameServer.Server(assets, GameServer.Program.SettingPort(assets, "server_list"));
                s.Start();
                AppDomain.CurrentDomain.SetData("game.server", s);
                return s;
            }
        }
    }

    // First line of a game test: outside a fresh context it runs the calling test in one and returns true.
    public static bool Isolate()
    {
        // Inside the copy the context name is "game", and the test body then runs.
        if (AssemblyLoadContext.GetLoadContext(typeof(GameRun).Assembly).Name == "game") return false;
        // Frame 1 is the test method, so Isolate must be called directly from it.
        MethodBase test = new StackFrame(1).GetMethod();
        GameServer.Server server = Server;
        // Both flags are set to 1 before every test.
        server.ServerStatus = 1;
        server.IsValid = 1;
        string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_PERSISTENT", dir);
        Context ctx = new Context();
        try
        {
            // The type comes from the context's copy of this assembly, so the test uses that
            // copy's singletons.
            Type t = ctx.LoadFromAssemblyPath(typeof(GameRun).Assembly.Location).GetType(test.DeclaringType.FullName);
            t.GetMethod(test.Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static)
                .Invoke(test.IsStatic ? null : Activator.CreateInstance(t), null);
        }
        catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        finally
        {
            // The context is unloaded before its persistent folder is removed.
            ctx.Unload();
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }
        // True tells the outer call to return without running the body a second time.
        return true;
    }

    // runs frames until the condition holds; fails after the given seconds of real time
    public static void Frames(Func<bool> until, double seconds = 20)
    {
        Stopwatch sw = Stopwatch.StartNew();
        while (!until())
        {
            // The limit is checked before each frame. The failure lists the game loop's errors.
            Assert.True(sw.Elapsed.TotalSeconds < seconds, "condition not reached; errors: " + string.Join("\n", PlayerLoop.Errors));
            PlayerLoop.RunFrame(Player.FrameTime);
            // Gives up the thread between frames so real time passes while server answers come in.
            System.Threading.Thread.Sleep(1);
        }
    }

    public static void Tap(string name) { Assert.Equal("", Player.Command("tap " + name)); }

    // stage 1-1 is a new role's first fight: the tutorial's tip pauses it until it is tapped
    public static void TapBattleTip() { Frames(() => GameObject.Find("Battle1") != null); Tap("Battle1"); }
}

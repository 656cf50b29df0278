/*
 * Boots the game against the test server and checks the state the start-up flow stops in for four
 * cases: normal, outdated client, unreachable server list, and a config database that fails its
 * checksum. Current reads the main state machine's state and is null before that machine exists.
 * Each test changes one server or config setting before Player.Boot and then waits for the
 * expected state and on-screen notice.
 */
using App.GameFlags;
using App.ServerConfig;
using Attributes;
using Game.Core;
using UnityEngine;
using Xunit;

public class StartTests
{
    static State Current { get { return PlayerManager.Ins.mainState == null ? null : PlayerManager.Ins.mainState.GetCurrentState(); } }

    [Fact]
    public void BootsToLoginWithConfigLoaded()
    {
        if (GameRun.Isolate()) return;
        Player.Boot();
        GameRun.Frames(() => Current is LoginState);
        // Finding role 5014 shows that the role config was loaded before the login screen.
        Assert.NotNull(RoleConfigStore.Instance.GetRole(5014));
        Assert.NotNull(GameObject.Find("login_email"));
        Assert.Empty(PlayerLoop.Errors);
    }

    [Fact]
    public void OutdatedClientStaysAtTheUpdateNotice()
    {
        if (GameRun.Isolate()) return;
        // A setting of 0 is what keeps the client at the update notice.
        GameRun.Server.IsValid = 0;
        Player.Boot();
        GameRun.Frames(() => Current is FirstBoardState);
        // Thirty more frames show that the client stays at the notice rather than moving on.
        for (int i = 0; i < 30; i++) PlayerLoop.RunFrame(Player.FrameTime);
        Assert.IsType<FirstBoardState>(Current);
        Assert.Contains("客户端需要更新", Player.Screen());
    }

    [Fact]
    public void FailedServerListFallsBackToTheBackupList()
    {
        if (GameRun.Isolate()) return;
        // Changing the path makes the first server-list request fail.
        ServerConfig2.Ins.svr_url = ServerConfig2.Ins.svr_url.Replace("/game/", "/missing/");
        Player.Boot();
        // The second request is the fallback. Its answer leads to the notice text the test waits
        // for.
        GameRun.Frames(() => ServerConfig2.Ins.ask_svr_times == 2 && Player.Screen().Contains("服务端无域名配置"));
        Assert.IsType<VerifyBoardState>(Current);
    }

    [Fact]
    public void DatabaseFailingItsChecksumIsNotUsed()
    {
        if (GameRun.Isolate()) return;
        string md5 = GameRun.Server.Config.Md5;
        // The checksum the server reports is replaced for this test and restored in finally, so
        // later tests get the real one.
        GameRun.Server.Config.Md5 = new string('0', 32);
        try
        {
            Player.Boot();
            GameRun.Frames(() => Player.Screen().Contains("配置文件下载失败"));
            Assert.IsType<VerifyBoardState>(Current);
            // A database that fails the check is not kept as a zip in the temp cache.
            Assert.False(System.IO.File.Exists(Application.temporaryCachePath + "//" + ServerConfig2.Ins.GetConfigKey() + ".zip"));
        }
        finally { GameRun.Server.Config.Md5 = md5; }
    }
}

/*
 * Boots the client, makes a fresh role and waits for its home data, then checks the main menu text
 * against the role's name, level and coin; the second test rewrites the request URL path so a
 * mailbox request never gets an answer and has to end in the failure notice.
 */
using AiOrders;
using App.GameFlags;
using App.Inventory;
using BattleModel;
using Game.Core;
using UnityEngine;
using Xunit;

// enter the main menu and sync home data
public class MainMenuTests
{
    [Fact]
    public void MainMenuShowsTheRoleAndLoadsHomeData()
    {
        if (GameRun.Isolate()) return;
        Player.Boot();
        RoleTests.CreateRole(LoginTests.NewEmail());
        // The labels are read only after all four managers report is_init, so the screen shows
        // synced home data.
        GameRun.Frames(() => FreeTicketManager.Ins.is_init && FriendManager.Ins.is_init && BackpackManager.Instance.is_init
            && UnionManager.Instance.is_init);
        string screen = Player.Screen();
        Assert.Contains("PlayerName \"" + PlayerManager.Ins.theMe.NickName + "\"", screen);
        Assert.Contains("PlayerLvl \"Lv.1\"", screen);
        Assert.Contains("PlayerCoin \"" + PlayerManager.Ins.theMe.coin + "\"", screen);
        Assert.Empty(PlayerLoop.Errors);
    }

    [Fact]
    public void RequestsLostOnTheNetworkAreSentAgainThenReported()
    {
        if (GameRun.Isolate()) return;
        Player.Boot();
        RoleTests.CreateRole(LoginTests.NewEmail());
        GameRun.Frames(() => Attributes.DataLoader.Ins.is_init);
        // Every later request goes to this rewritten path.
        RequestApi.gameUrl = RequestApi.gameUrl.Replace("Request/unpack/", "missing/");
        ServerRequest req = new ServerRequest { id = NetworkManager.Ins.a(), M = "mail", aji = "mailBox", P = "0,1,20" };
        int answered = 0;
        req.A((r, data, q) => answered++);
        NetworkManager.Ins.A(req);
        GameRun.Frames(() => Player.Screen().Contains("网络连接失败"));
        Assert.Equal(0, req.sendTimes);      // sent three times in all
        // The callback registered through A never ran, because no answer arrived.
        Assert.Equal(0, answered);
    }
}

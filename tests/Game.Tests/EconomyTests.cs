using System.Linq;
using App.Babies;
using App.GameFlags;
using BattleModel;
using Equipment;
using Game.Core;
using UnityEngine;
using Xunit;

// shops, coupon code, rename; VIP and recharge; mail; daily and mainline rewards
public class EconomyTests
{
    // a new role at the main menu, and its player on the server stand-in with the given diamonds
    static GameServer.Player Start(int diamonds)
    {
        Player.Boot();
        RoleTests.CreateRole(LoginTests.NewEmail());
        // The role is found by the nickname the client shows.
        GameServer.Player me = GameRun.Server.Players.All().First(p => p.Name == PlayerManager.Ins.theMe.NickName);
        lock (GameRun.Server.Players) me.Diamond = diamonds;
        return me;
    }

    static void OpenShop()
    {
        GameRun.Tap("SomeShopS");
        GameRun.Frames(() => GameObject.Find("Goods0") != null);
    }

    static void Notice(string text) { GameRun.Frames(() => Player.Screen().Contains(text)); }

    // the settings screen with text in one of its inputs
    static void Settings(string input, string text)
    {
        if (GameObject.Find("SettingPanel") == null) GameRun.Tap("Setting");   // a second Setting would close it
        // One frame so the panel's inputs exist before typing into them.
        PlayerLoop.RunFrame(Player.FrameTime);
        Assert.Equal("", Player.Command("type " + input + " " + text));
    }

    // pays the last order placed by the game; the rc sync comes with the answer to the game's next poll
    static void Pay()
    {
        // The game keeps its pending order at the head of list_order until it hears the order was
        // paid.
        GameRun.Frames(() => PayOrderManager.Ins.list_order.Count > 0);
        GameRun.Server.Requests.MarkPaid(PayOrderManager.Ins.list_order[0]);
        // The wait is longer because the list only clears after the game's next billing poll.
        GameRun.Frames(() => PayOrderManager.Ins.list_order.Count == 0, 40);
    }

    [Fact]
    public void GoodsAreBoughtWithTheShopsCurrencyAndTheRoleIsRenamed()
    {
        if (GameRun.Isolate()) return;
        var me = Start(100);
        OpenShop();
        GameRun.Tap("Goods0");      // 体力药水 x1 for 20 diamonds
        // 100 - 20 = 80.
        GameRun.Frames(() => PlayerManager.Ins.theMe.diamond == 80);
        Assert.Contains("钻石80", Player.Screen());
        // Both sides are set, so the union shop shows 100 without waiting for a sync.
        lock (GameRun.Server.Players) me.UnionCoin = PlayerManager.Ins.theMe.unionCoin = 100;
        GameRun.Tap("GonghuiMall");
        // Waits until the union goods have replaced the diamond shop's goods.
        GameRun.Frames(() => Player.Screen().Contains("\"100公会币\"") && !Player.Screen().Contains("体力药水"));
        GameRun.Tap("Goods0");      // 金币袋 x1 for 100 union coin
        // Union coin goes from 100 to 0. The diamonds stay at 80.
        GameRun.Frames(() => me.UnionCoin == 0 && Player.Screen().Contains("公会币0"));
        Assert.Equal(80, me.Diamond);
        string name = "新" + System.Guid.NewGuid().ToString("N").Substring(0, 4);
        Settings("NewName", name);
        GameRun.Tap("ChangeNameButton");
        GameRun.Frames(() => PlayerManager.Ins.theMe.NickName == name);
        Assert.Empty(PlayerLoop.Errors);
    }

    [Fact]
    public void ShopRefusesTooLittleCurrencyAndAPurchasePastItsLimit()
    {
        if (GameRun.Isolate()) return;
        Start(20);
        OpenShop();
        GameRun.Tap("Goods1");      // 5000 coins
        Notice("货币不足");
        GameRun.Tap("Goods0");
        GameRun.Frames(() => PlayerManager.Ins.theMe.diamond == 0);
        GameRun.Tap("Goods0");      // once until the store is refreshed
        // Diamonds are 0 here, yet the limit notice shows, so the limit is checked before the
        // currency.
        Notice("已超出购买次数");
        GameRun.Tap("ReputeMall");
        Assert.Contains("荣誉0", Player.Screen());
    }

    [Fact]
    public void UnknownCouponAndATakenNameAreRefused()
    {
        if (GameRun.Isolate()) return;
        // The other account takes its name before this role starts, so the rename below collides
        // with it.
        var other = GameRun.Server.Players.ForAccount(-2);
        other.Role = 1; other.Quality = 1;     // a role has a quality (the arena's ranking shows it)
        other.Name = "名" + System.Guid.NewGuid().ToString("N").Substring(0, 5);
        Start(0);
        Settings("jihuma", "GIFT2026");
        GameRun.Tap("ActiveCodeButton");
        Notice("激活码无效");
        Settings("NewName", other.Name);
        GameRun.Tap("ChangeNameButton");
        Notice("角色名已被使用");
    }

    [Fact]
    public void PaidOrderGivesDiamondsAndRaisesTheVipLevel()
    {
        if (GameRun.Isolate()) return;
        Start(0);
        OpenShop();
        GameRun.Tap("Recharge2");   // 300 diamonds
        Pay();
        GameRun.Frames(() => PlayerManager.Ins.theMe.diamond == 300);
        // 300 diamonds paid reach VIP level 2.
        Assert.Equal(2, VipService.Instance.VipLevel);
        Notice("充值成功，获得300钻石");
    }

    [Fact]
    public void UnpaidOrderGivesNothing()
    {
        if (GameRun.Isolate()) return;
        var me = Start(0);
        OpenShop();
        GameRun.Tap("Recharge1");
        GameRun.Frames(() => PayOrderManager.Ins.list_order.Count > 0);
        float until = Time.realtimeSinceStartup + 6;    // past the next poll of the billing service
        GameRun.Frames(() => Time.realtimeSinceStartup > until);
        // The order stays pending.
        Assert.Single(PayOrderManager.Ins.list_order);
        Assert.Equal(0, me.Diamond);                    // the stand-in gave nothing (the client hears it with its next info sync)
        Assert.Equal(0, VipService.Instance.VipLevel);
    }

    [Fact]
    public void MailIsSentBetweenAccountsAndAMailRewardIsTaken()
    {
        if (GameRun.Isolate()) return;
        var other = GameRun.Server.Players.ForAccount(-3);
        other.Role = 1; other.Quality = 1;     // a role has a quality (the arena's ranking shows it)
        other.Name = "友" + System.Guid.NewGuid().ToString("N").Substring(0, 4);
        var me = Start(0);
        // The mail is sent as the other player with a raw request. The text keeps its comma on
        // screen.
        GameRun.Server.Requests.Unpack(other, "[{\"RequestId\":1,\"Module\":\"mail\",\"Action\":\"sendMail\",\"Param\":\"" + me.Id + ",你好,朋友\"}]");
        GameRun.Tap("OpenMail");
        GameRun.Frames(() => Player.Screen().Contains("\"你好,朋友\""));
        Assert.Equal("", Player.Command("type MailTo abc"));      // refused: a blank text, then an id that is no number
        GameRun.Tap("SendBt");
        Notice("发送到消息不能为空");
        Assert.Equal("", Player.Command("type MailText 收到了"));
        GameRun.Tap("SendBt");
        Notice(App.Inventory.LanguageManager.Ins.Get("DT156"));
        Assert.Equal("", Player.Command("type MailTo " + other.Id));
        GameRun.Tap("SendBt");
        // The reply arrives in the other account's server record.
        GameRun.Frames(() => other.Mails.Any(m => (string)m["describe"] == "收到了"));
        // the month card's diamonds of the day come by mail
        OpenShop();
        GameRun.Tap("Recharge4");
        Pay();
        GameRun.Frames(() => DataLoader().list_rewardMail.Count == 1);
        Assert.Contains("NumberLabel \"1\"", Player.Screen());     // the menu's count of new mail
        GameRun.Tap("OpenMail");
        GameRun.Tap("Mail" + DataLoader().list_rewardMail[0].id);
        GameRun.Frames(() => PlayerManager.Ins.theMe.diamond == 400);
        Assert.Contains("\"已领取\"", Player.Screen());
    }

    static Attributes.DataLoader DataLoader() { return Attributes.DataLoader.Ins; }

    [Fact]
    public void DailyTaskFinishedByWinningAStageIsRewardedOnce()
    {
        if (GameRun.Isolate()) return;
        Start(0);
        GameRun.Tap("Dungeon");     // stage 1-1 won in the battle scene
        GameRun.Tap("SmallDuPrefabNormal0");
        GameRun.Frames(() => Player.Screen().Contains("NameLabel \"幽暗森林(1-1)\""));
        GameRun.Tap("obj_Challenge");
        GameRun.TapBattleTip();
        GameRun.Frames(() => GameObject.Find("roleInfoGui/Panel_GameResult") != null, 120);
        GameRun.Tap("BT_Next");
        GameRun.Frames(() => LoginTests.Current is Attributes.MainMenuState && GameObject.Find("roleInfoGui") == null);
        GameRun.Tap("DailyQuest");
        GameRun.Frames(() => Player.Screen().Contains("Task3") && Player.Screen().Contains("\"领取\""));
        int coin = PlayerManager.Ins.theMe.coin;
        GameRun.Tap("Task3");       // 初战告捷: one stage won
        GameRun.Frames(() => PlayerManager.Ins.theMe.coin == coin + 500);
        Assert.Contains("\"已领取\"", Player.Screen());
        // A second claim is sent straight through the request API, past the row that now shows it
        // as claimed. The server refuses it and the coin stays at +500.
        RequestApi.ReceiveDailyReward(3, 1, MainlineCallbacks.d);
        Notice("奖励已领取");
        Assert.Equal(coin + 500, PlayerManager.Ins.theMe.coin);
        Assert.Empty(PlayerLoop.Errors);    // the daily row's tap reached UITaskMag alone (UIAwardMag sits on the panel)
    }
}

using AiOrders;
using App.Babies;
using App.GameFlags;
using App.Inventory;
using BattleModel;
using UnityEngine;
using Xunit;

// the result of a won stage (Map.over), sweeping a three-star stage
public class ResultTests
{
    // a new role at the main menu and its server record (a level set there comes with the next values sync)
    static GameServer.Player NewRole(int level)
    {
        // A new account each call, so no role of an earlier run is reused.
        Player.Boot();
        RoleTests.CreateRole(LoginTests.NewEmail());
        GameRun.Frames(() => BackpackManager.Instance.is_init);   // its answer brings the ore held
        // The server record is keyed by the world id in string form; its Level changes only the
        // server side until the game syncs.
        GameServer.Player p = GameRun.Server.Players.Get(PlayerManager.Ins.theMe.world_id.ToString());
        p.Level = level;
        return p;
    }

    // starts the stage and sends Map.over as the battle scene does at a win after the given seconds; waits for its coins
    static void Win(int mapId, int seconds)
    {
        BattleInfo map = BattleMapDb.Ins.A(mapId);
        // Taken before the start, so the wait below ends only once Map.over's answer has changed
        // the role's coins.
        int coin = PlayerManager.Ins.theMe.coin;
        RequestApi.StartMap(map, "0", 0);
        // Map.over counts only after a start of the same stage (see
        // MapOverCountsOnceForEachStart).
        RequestApi.FinishMapFight(map, map.ID, seconds, 5, 0);
        GameRun.Frames(() => PlayerManager.Ins.theMe.coin != coin);
    }

    // the Dungeon screen's first stage, its Harvest (sweep) button tapped
    static void Harvest()
    {
        GameRun.Tap("Dungeon");
        GameRun.Tap("SmallDuPrefabNormal0");
        GameRun.Frames(() => Player.Screen().Contains("NameLabel \"幽暗森林(1-1)\""));
        GameRun.Tap("obj_Harvest");
    }

    [Fact]
    public void WonStageGivesExpCoinsItemsStarsAndOpensTheNext()
    {
        if (GameRun.Isolate()) return;
        NewRole(1);
        MainRole me = PlayerManager.Ins.theMe;
        // Resource 5000 is checked by difference, so any held before the wins does not matter.
        int coin = me.coin, ore = me.GetResourceValue(5000);
        Win(101, 60);
        Assert.Equal(coin + 300, me.coin);
        Assert.Equal(60, me.exp);
        Assert.Equal(ore + 1, me.GetResourceValue(5000));
        Assert.Equal(3, LevelManager.Ins.B(101));
        Assert.Equal(1, LevelManager.Ins.curNormalLevelID);
        Win(111, 150);                                  // the elite stage, slower: two stars; the exp passes level 1's 100
        Assert.Equal(2, LevelManager.Ins.B(111));
        Assert.Equal(1, LevelManager.Ins.curepicLevelID);
        Assert.Equal(2, me.lvl);
        // 60 + 60 = 120 exp; level 2 keeps the 20 above level 1's 100.
        Assert.Equal(20, me.exp);
        // Two more from the elite stage, against one from 101.
        Assert.Equal(ore + 3, me.GetResourceValue(5000));
        Assert.Empty(PlayerLoop.Errors);
    }

    [Fact]
    public void MapOverCountsOnceForEachStart()
    {
        if (GameRun.Isolate()) return;
        NewRole(1);
        MainRole me = PlayerManager.Ins.theMe;
        Win(101, 150);
        int coin = me.coin, exp = me.exp;
        // No StartMap before it, so the server refuses it; Win is not used, as its wait needs the
        // coins to change.
        RequestApi.FinishMapFight(BattleMapDb.Ins.A(101), 101, 60, 5, 0);   // not started again: refused
        Win(111, 60);
        // Only 111's win counts after the snapshot; the refused finish adds nothing.
        Assert.Equal(coin + 600, me.coin);
        // 60 exp from 101, plus 60 from 111, passes level 1's 100, which the level-up takes off.
        Assert.Equal(exp + 60 - 100, me.exp);
        // Still the two stars of the 150-second win; the refused 60-second finish changed nothing.
        Assert.Equal(2, LevelManager.Ins.B(101));
    }

    [Fact]
    public void ThreeStarStageIsSweptForItsStaminaAndRewards()
    {
        if (GameRun.Isolate()) return;
        NewRole(10);
        Win(101, 60);
        MainRole me = PlayerManager.Ins.theMe;
        int sta = me.sta, coin = me.coin, ore = me.GetResourceValue(5000);
        Harvest();
        // A sweep costs 6 stamina; waiting on it makes sure its answer is in before the labels are
        // read.
        GameRun.Frames(() => me.sta == sta - 6);
        string screen = Player.Screen();
        Assert.Contains("Exp_Label \"+60\"", screen);
        Assert.Contains("Gold_Label \"+300\"", screen);
        Assert.Equal(coin + 300, me.coin);
        Assert.Equal(ore + 1, me.GetResourceValue(5000));
        GameRun.Tap("UIDuHarvestMagCS/Btn_Close");
        // Closing clears the dungeon's flag as well as removing the panel.
        Assert.False(GameObject.Find("Dungeon").GetComponent<UIDungeonMag>().b_ShowHarvestUI);
        Assert.Null(GameObject.Find("UIDuHarvestMagCS"));
    }

    [Fact]
    public void SweepIsRefusedBelowThreeStarsOrWithoutStamina()
    {
        if (GameRun.Isolate()) return;
        GameServer.Player p = NewRole(10);
        // 150 seconds gives two stars, below the three a sweep needs.
        Win(101, 150);
        MainRole me = PlayerManager.Ins.theMe;
        int sta = me.sta, coin = me.coin;
        Harvest();
        GameRun.Frames(() => Player.Screen().Contains("三星通关后才能扫荡"));
        RequestApi.RequestMapWorkReward(BattleMapDb.Ins.A(101));          // the server refuses it too
        GameRun.Tap("ComeHomeBt");                                         // closed, so that the start below opens no fight
        Win(101, 60);
        // Below the 6 a sweep costs.
        p.Sta = 3;
        Harvest();
        GameRun.Frames(() => GameObject.Find("UIDuHarvestMagCS") == null && Player.Screen().Contains("体力不足"));
        // The refused sweep took no stamina.
        Assert.Equal(3, p.Sta);
        Assert.Equal(coin + 300, p.Coin);                                  // only the second win's
    }
}

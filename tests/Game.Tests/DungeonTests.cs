/*
 * Each test starts by returning at once when GameRun.Isolate() is true, then builds a fresh role
 * through NewRole and drives the client only through taps, typed text and the printed screen.
 * Tests set fields on that role's server record to stand for changes made elsewhere. Results are
 * then read back from the screen text, the client's PlayerManager and MainGameLogic, and the same
 * server record. OpenStage, Notice and Fight wait a frame at a time, through GameRun.Frames, for a
 * screen text or state before the next step.
 */
using System;
using System.Linq;
using AiOrders;
using App.GameFlags;
using Attributes;
using BattleModel;
using UnityEngine;
using Xunit;

// browse the dungeon map, start a stage (helper, captain), buy stamina, coins and elite attempts with diamonds
public class DungeonTests
{
    // a new role at the main menu whose server record got the given progress before its first Player.init
    static GameServer.Player NewRole(Action<GameServer.Player> progress = null)
    {
        Player.Boot();
        RoleTests.ToRoleScreen(LoginTests.NewEmail());
        // The record with the highest Id is taken as the one just made for this role; Last throws
        // if the server holds no player at all.
        GameServer.Player p = GameRun.Server.Players.All().OrderBy(x => x.Id).Last();
        progress?.Invoke(p);
        GameRun.Tap("bt_wizard");
        // Command answers "" only when avatar_name is found and has a UIInput, so a missing name
        // field fails here; the name is 副 plus five hex characters of a new Guid.
        Assert.Equal("", Player.Command("type avatar_name 副" + Guid.NewGuid().ToString("N").Substring(0, 5)));   // random names may be taken
        GameRun.Tap("bt_commit");
        // Both conditions are needed: the main menu state can come before DataLoader has finished
        // loading.
        GameRun.Frames(() => LoginTests.Current is MainMenuState && DataLoader.Ins.is_init);
        return p;
    }

    static void OpenStage(string cell, string name)
    {
        // Dungeon is tapped only when the cell is not on screen, so a map left open by an earlier
        // step is reused, not tapped again.
        if (GameObject.Find(cell) == null) GameRun.Tap("Dungeon");
        GameRun.Tap(cell);
        GameRun.Frames(() => Player.Screen().Contains("NameLabel \"" + name + "\""));
    }

    static void Notice(string text)
    {
        // The text may be any part of the screen printout, so a label's own text or its "Name
        // \"text\"" form both match.
        GameRun.Frames(() => Player.Screen().Contains(text));
    }

    static MainGameLogic Fight()
    {
        GameRun.Frames(() => LoginTests.Current is FightState);
        // The object named MainGameLogic is the one Boot created, and it carries the fight's
        // battleInfo, duType and helpRole.
        return GameObject.Find("MainGameLogic").GetComponent<MainGameLogic>();
    }

    /// <summary>
    /// This reads the star's own active flag; it throws when the cell or its Star child is missing.
    /// </summary>
    static bool Star(string cell, int i) { return GameObject.Find(cell).transform.Find("Star" + i).gameObject.activeSelf; }

    [Fact]
    public void TheMapShowsTheReachedStagesWithTheirStarsAndAStagesInfo()
    {
        if (GameRun.Isolate()) return;
        // Stars[101] = 3 and Stars[102] = 1 give cell 0 its Star2 and cell 1 only Star0, while
        // cell 2 lights no star.
        NewRole(p => { p.LastArea = 1; p.LastPos = 2; p.Stars[101] = 3; p.Stars[102] = 1; });
        GameRun.Tap("Dungeon");
        string screen = Player.Screen();
        Assert.Contains("BigDuName \"幽暗森林\"", screen);
        Assert.Contains("Lbname \"第一章\"", screen);
        Assert.True(Star("SmallDuPrefabNormal0", 2));
        Assert.True(Star("SmallDuPrefabNormal1", 0) && !Star("SmallDuPrefabNormal1", 1));
        Assert.False(Star("SmallDuPrefabNormal2", 0));
        GameRun.Tap("SmallDuPrefabNormal1");
        GameRun.Frames(() => Player.Screen().Contains("NameLabel \"幽暗森林(1-2)\""));
        screen = Player.Screen();
        Assert.Contains("NeedAPLabel \"6\"", screen);
        // The level label starts with the red colour code, then Lv.3.
        Assert.Contains("NeedLv \"" + App.Inventory.LocalizedStrings.Instance.UI_RedColor + "Lv.3", screen);   // above the role's level
        Assert.Contains("MapType \"限时清怪~\"", screen);
        GameRun.Tap("obj_Close");
        GameRun.Frames(() => GameObject.Find("NormalDuInfo") == null);
    }

    [Fact]
    public void LockedTabsAndStagesAreRefused()
    {
        if (GameRun.Isolate()) return;
        NewRole();
        GameRun.Tap("Dungeon");
        Assert.DoesNotContain("SmallDuPrefabNormal1", Player.Screen());    // 1-2 is shown once 1-1 is cleared
        GameRun.Tap("obj_DuType4");
        Notice("竞技场15级开放");
        GameRun.Tap("DuTypeBt1/ItemButton");                                 // elite stages open after chapter 2
        Notice("通关第二章荒芜平原后开启精英副本");
        GameRun.Tap("obj_DuType2");                                          // a tab not open in this build
        Notice("NoticeDescrip \"功能尚未开放,敬请期待!\"");
    }

    [Fact]
    public void ChallengeWithAHelperSpendsTheStaminaAndEntersTheFight()
    {
        if (GameRun.Isolate()) return;
        GameServer.Player helper = GameRun.Server.Players.ForAccount(-7);
        helper.Role = 1; helper.Quality = 1; helper.Name = "助战者"; helper.Level = 9;
        GameServer.Player p = NewRole(q => q.LastArea = 2);   // chapter 1 cleared: helpers are offered
        GameRun.Tap("Dungeon");
        GameRun.Tap("prab_BigDuButton(Clone)");                // back to chapter 1
        OpenStage("SmallDuPrefabNormal0", "幽暗森林(1-1)");
        GameRun.Tap("obj_Employ");
        GameRun.Frames(() => GameObject.Find("Employ0") != null);
        // Employ objects are named by index in list_mercenary; if the helper is absent, FindIndex
        // gives -1 and the tap of Employ-1 fails.
        int i = MercenaryCallbacks.Ins.list_mercenary.FindIndex(e => e.world_uuid == helper.Id);
        GameRun.Tap("Employ" + i);
        Assert.Contains("FriendName \"", Player.Screen());
        Assert.Contains("助战者", Player.Screen());
        GameRun.Tap("obj_Challenge");
        MainGameLogic logic = Fight();
        Assert.Equal(101, ((BattleInfo)logic.battleInfo).ID);
        Assert.Equal(1, logic.duType);
        Assert.Equal(helper.Id, ((EmployData)logic.helpRole).world_uuid);
        // A new role shows 120 stamina, so 114 left means this challenge cost 6.
        Assert.Equal(114, p.Sta);
        Assert.Equal(101, p.StartedMap);
    }

    [Fact]
    public void TheCaptainIsSetAndSent()
    {
        if (GameRun.Isolate()) return;
        GameServer.Player p = NewRole();
        GameRun.Tap("Dungeon");
        GameRun.Tap("SetCaptionBt");
        Assert.Contains("Name \"" + PlayerManager.Ins.theMe.NickName + "\"", Player.Screen());
        GameRun.Tap("Caption0");
        GameRun.Frames(() => GameObject.Find("SetCaptionUIObj") == null);
        GameRun.Frames(() => (int)p.TroopStatus["current"] != 0);   // troop.setTeam keeps the team with its captain (0: the role)
    }

    [Fact]
    public void MapStartRefusedByTheServerShowsItsNotice()
    {
        if (GameRun.Isolate()) return;
        GameServer.Player p = NewRole();
        OpenStage("SmallDuPrefabNormal0", "幽暗森林(1-1)");
        p.Sta = 0;                                   // spent elsewhere: the client still shows 120
        GameRun.Tap("obj_Challenge");
        Notice("体力不足");
        // The refused start leaves the client in the main menu, not the fight.
        Assert.IsType<MainMenuState>(LoginTests.Current);
    }

    [Fact]
    public void StaminaShortIsBoughtWithDiamondsUntilTheyRunShort()
    {
        if (GameRun.Isolate()) return;
        GameServer.Player p = NewRole();
        OpenStage("SmallDuPrefabNormal0", "幽暗森林(1-1)");
        // The server and the client are both set to 2, so the client itself finds the stamina
        // short and offers the purchase.
        p.Sta = PlayerManager.Ins.theMe.sta = 2;
        GameRun.Tap("obj_Challenge");
        Notice("是否花费50钻石购买120点体力?");
        GameRun.Tap("ConfirmButton");
        // 2 left plus the 120 bought gives 122.
        GameRun.Frames(() => PlayerManager.Ins.theMe.sta == 122);
        // 50 diamonds left after a 50-diamond buy; the second offer asks 100, more than the 50
        // left, so it is refused and the count stays.
        Assert.Equal(50, p.Diamond);
        Assert.Contains("PlayerDiamond \"50\"", Player.Screen());
        // Only the client is lowered again: that is enough for it to offer the next purchase.
        PlayerManager.Ins.theMe.sta = 2;
        GameRun.Tap("obj_Challenge");
        Notice("是否花费100钻石购买120点体力?");
        GameRun.Tap("ConfirmButton");
        Notice("钻石不足");
        Assert.Equal(50, p.Diamond);
    }

    [Fact]
    public void CoinsAreBoughtUpToTheVipLimit()
    {
        if (GameRun.Isolate()) return;
        GameServer.Player p = NewRole();
        UpGradeMag up = UIIndexPanelLogic.Ins.transform.Find("Player_UpGrade").GetComponent<UpGradeMag>();
        // BuyCoinConfirm is called directly, as if the dialog were confirmed; the second call
        // lifts 11000 to 22000, so each buy adds 11000.
        up.BuyCoinConfirm(true);
        GameRun.Frames(() => PlayerManager.Ins.theMe.coin == 11000);
        up.BuyCoinConfirm(true);
        GameRun.Frames(() => PlayerManager.Ins.theMe.coin == 22000);
        Assert.Equal(70, p.Diamond);
        up.BuyCoinConfirm(true);                     // VIP 0 buys twice a day
        Notice("今日重置次数已用完");
        Assert.Equal(70, p.Diamond);
    }

    [Fact]
    public void EliteAttemptsAreBoughtBack()
    {
        if (GameRun.Isolate()) return;
        GameServer.Player p = NewRole(q => { q.LastArea = 2; q.LastPos = 3; q.EpicTimes[111] = 3; });   // chapter 2 cleared, 3 of 3 used
        GameRun.Tap("Dungeon");
        GameRun.Tap("DuTypeBt1/ItemButton");
        // The ?. gives null while cell 0 is missing, so the wait goes on until the elite cells are
        // built.
        GameRun.Frames(() => GameObject.Find("SmallDuPrefabNormal0")?.GetComponent<UIDuButton>().SomeData == "Elite");
        OpenStage("SmallDuPrefabNormal0", "幽暗森林(精英1-1)");
        GameRun.Tap("obj_Challenge");
        Notice("挑战次数不足");
        GameRun.Tap("ConfirmButton");
        // The label back at ( 3 / 3 ) shows the attempts were bought back, for the 50 diamonds
        // asserted next.
        GameRun.Frames(() => Player.Screen().Contains("EliteNum \"( 3 / 3 )\""));
        Assert.Equal(50, p.Diamond);
        GameRun.Tap("obj_Challenge");
        MainGameLogic logic = Fight();
        Assert.Equal(111, ((BattleInfo)logic.battleInfo).ID);
        // From 3 before the buy, the buy and one challenge leave 1 on the server record for stage
        // 111.
        Assert.Equal(1, p.EpicTimes[111]);
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using AiOrders;
using App.GameFlags;
using Battle;
using BattleModel;
using Game.Core;
using UnityEngine;
using Xunit;

// arena, battlefield ladder, expedition, trial, viewing another player (spar, friend)
public class PvpTests
{
    // a new role at the main menu, its level raised on the server (the info sync brings it with the next answer)
    static GameServer.Player NewRole(int level)
    {
        Player.Boot();
        RoleTests.CreateRole(LoginTests.NewEmail());
        GameServer.Player me = GameRun.Server.Players.Get(PlayerManager.Ins.theMe.world_id.ToString());
        me.Level = level;
        me.Push("info", me.Info());
        RequestApi.InitUnion();
        GameRun.Frames(() => PlayerManager.Ins.theMe.lvl == level);
        return me;
    }

    // another account's player on the stand-in, a fighter of the given level, who has been to the arena
    static GameServer.Player Rival(int level)
    {
        // A random negative account id gives each call a new player.
        GameServer.Player o = GameRun.Server.Players.ForAccount(-new System.Random().Next(1, int.MaxValue));
        // Role 1's lowest quality row from the config gives the rival a valid quality and star.
        object[] role = GameRun.Server.Config.Rows("SELECT quality, star FROM role WHERE real_id=1 AND role_type=1 ORDER BY quality LIMIT 1")[0];
        o.Role = 1; o.Name = "r" + o.Id; o.Level = level; o.Quality = Convert.ToInt32(role[0]); o.Star = Convert.ToInt32(role[1]);
        // Arena init puts the rival on the arena board, where the challenge list can find them.
        Send(o, "arena", "init", "");
        return o;
    }

    // a request straight to the stand-in as the other account's game would send it
    static int Send(GameServer.Player p, string module, string action, string param)
    {
        string pack = "[{\"RequestId\":1,\"Module\":\"" + module + "\",\"Action\":\"" + action + "\",\"Param\":\"" + param + "\"}]";
        var answer = (Dictionary<string, object>)GameRun.Server.Requests.Unpack(p, pack);
        // The result code of the first and only answer in the pack.
        return (int)((Dictionary<string, object>)((List<object>)answer["d"])[0])["r"];
    }

    static MainGameLogic Scene { get { return GameObject.Find("MainGameLogic").GetComponent<MainGameLogic>(); } }

    // the fight ends as the battle scene finds it: the other side all down
    static void WinFight()
    {
        // This waits for monsters, so the loop below has roles to act on.
        GameRun.Frames(() => lgByUseBattleScene.inst != null && BattleData.inst.i_MonsterNum > 0);
        GameRun.Frames(() => {
            // Every role outside the alliance camp is treated, each frame, until the scene pauses
            // at the fight's end.
            foreach (lgRoleAIMag ai in BattleData.inst.RoleListInBattleScene.LiveRoleLogicList.FindAll(ai => ai.thisRoleCampState != RelationKind.alliance))
                ai.MyLogic.propIO.a(RoleProperty.rpHealth, 0);
            return lgByUseBattleScene.inst.paused; });
    }

    // the arena's opponents after "challenge", the rival's row challenged through the formation
    static void ChallengeInArena(GameServer.Player rival)
    {
        GameRun.Tap("Menu/PVP");
        GameRun.Frames(() => ArenaCallbacks.Ins.is_init_net && GameObject.Find("EnterButton") != null);
        GameRun.Tap("EnterButton");
        GameRun.Frames(() => ArenaCallbacks.Ins.list_pkPlayer.Exists(w => w.world_uuid == rival.Id));
        // Button names follow list positions, so the rival's index picks their row.
        GameRun.Tap("Fight" + ArenaCallbacks.Ins.list_pkPlayer.FindIndex(w => w.world_uuid == rival.Id));
        GameRun.Tap("CampFight");
    }

    [Fact]
    public void ArenaWinOverABetterPlacedPlayerTakesTheirPlace()
    {
        if (GameRun.Isolate()) return;
        GameServer.Player rival = Rival(20);
        GameServer.Player me = NewRole(20);
        // The rank is read before the fight, since the win moves it.
        int theirs = rival.ArenaRank;
        ChallengeInArena(rival);
        GameRun.Frames(() => Scene.duType == 2);
        Assert.Equal(rival.Id, ((WorldPlayer)Scene.pkRole).world_uuid);
        WinFight();                                             // the scene sends arena/over and shows the result
        // The winner takes the rival's former rank, and the rival drops below it.
        GameRun.Frames(() => ArenaCallbacks.Ins.curRank == theirs);
        Assert.True(rival.ArenaRank > theirs);
        Assert.Equal(1, ArenaCallbacks.Ins.continueWinTimes);
        // The win spends one of the day's attempts.
        Assert.Equal(ArenaCallbacks.Ins.fightTimesMax - 1, ArenaCallbacks.Ins.curFightTimes);
        Assert.Equal(20, ArenaCallbacks.Ins.lastResult.reward.merit);
        GameRun.Frames(() => Player.Screen().Contains("labStar \"排名" + theirs + "\""));   // the win dialog: rank, coin and merit
        Assert.Contains("labItems \"功勋x20\"", Player.Screen());
        Assert.Empty(PlayerLoop.Errors);
    }

    // the battlefield's ladder screen, then a run's match screen with its opponent
    static void ToBattlefieldMatch()
    {
        GameRun.Tap("Dungeon");
        GameRun.Tap("obj_DuType0");
        GameRun.Frames(() => GameObject.Find("jinruzhanchangBtn") != null);
        GameRun.Tap("jinruzhanchangBtn");
        GameRun.Frames(() => GameObject.Find("bt_fight") != null);
    }

    [Fact]
    public void BattlefieldWinCountsTheStreakAndSpendsATicket()
    {
        if (GameRun.Isolate()) return;
        Rival(30);
        NewRole(30);
        ToBattlefieldMatch();                                   // a ticket buys a run
        // The opponent is read from the match screen before the fight.
        int foe = BattleManager.Instance.pipeiBattleInfo.thisFightPlayer.world_uuid;
        Assert.Contains("FoeName \"" + BattleManager.Instance.pipeiBattleInfo.thisFightPlayer.player.nickName + "\"", Player.Screen());
        LevelManager.Ins.fight_map = BattleMapDb.Ins.A(101);   // a dungeon stage fought before
        GameRun.Tap("bt_fight");
        GameRun.Frames(() => Scene.duType == 2 && Scene.pkRole != null);
        WinFight();                                             // the scene sends battleOver
        GameRun.Frames(() => BattleManager.Instance.curWinTimes == 1);
        Assert.Equal(1, BattleManager.Instance.battleInfo.lianshengshuDay);
        Assert.Equal(BattleManager.Instance.battleInfo.zuidacishu - 1, BattleManager.Instance.battleInfo.shengyucishu);
        Assert.Equal(12, BattleManager.Instance.fightResult.curReward.repute);
        Assert.DoesNotContain("星\"", Player.Screen());         // its win dialog: no stage stars, the repute earned
        Assert.Contains("labItems \"荣誉x12\"", Player.Screen());
        GameRun.Tap("BT_Next");                                 // the match screen again: the streak and the next opponent
        GameRun.Tap("bt_match");
        GameRun.Frames(() => Player.Screen().Contains("WinCount \"1\""));
    }

    [Fact]
    public void ExpeditionStageWonMovesTheProgressAndKeepsTheHitPoints()
    {
        if (GameRun.Isolate()) return;
        Rival(25);
        GameServer.Player me = NewRole(25);
        GameRun.Tap("Dungeon");
        GameRun.Tap("obj_DuType7");                             // expedition: the stages and their opponents
        // Stage items are found by name among active objects. Their number shows the screen is
        // filled.
        Func<IEnumerable<lgyuanzhenItem>> stages = () => PlayerLoop.AllObjects().Where(g => g.name.StartsWith("jinduprfb(") && g.activeInHierarchy).Select(g => g.GetComponent<lgyuanzhenItem>());
        GameRun.Frames(() => stages().Count() == 6);
        Callbacks.PkOpponent first = Callbacks.YuanzhenManager.Ins.GetPkOpponent(1);
        int coin = me.Coin;
        // Only the current stage's button has ShowPkUI, so this picks stage 1.
        stages().First(i => i.dianjiBT.functionName == "ShowPkUI").dianjiBT.gameObject.SendMessage("OnClick");   // the current stage's opponent
        GameRun.Tap("TiaozhanBT");
        GameRun.Tap("CampFight");
        GameRun.Frames(() => Scene.duType == 9);
        Assert.Same(first.thispkPlayer, Scene.pkRole);
        xdBaseRoleLogic.mainPlayer.propIO.a(RoleProperty.rpHealth, xdBaseRoleLogic.mainPlayer.propIO.A(RoleProperty.rpHealth) * 0.4f);
        WinFight();                                             // the scene reports both troops' hit points: ours at 40%
        // Progress 2 means stage 1 is won.
        GameRun.Frames(() => Callbacks.YuanzhenManager.Ins.MySYZInfo.NowProgress == 2);
        // The opponent's hit points are kept at 0 after the loss.
        Assert.Equal(0, Callbacks.YuanzhenManager.Ins.GetPkOpponent(1).pkPlayerHpList[0].Hp);
        Assert.InRange(me.YzHp["self_0"], 3900, 4000);
        Assert.Equal(1, Send(me, "Expedition", "getReward", "2"));   // the passed stage's chest, once
        Assert.Equal(0, Send(me, "Expedition", "getReward", "1"));
        Assert.Equal(2, Send(me, "Expedition", "getReward", "1"));
        // The stage 1 chest gave 50 expedition coins and 500 coins.
        Assert.Equal(50, me.ExpeCoin);
        Assert.Equal(coin + 500, me.Coin);
        GameRun.Tap("BT_Next");                                 // stage 2 (its coin shown) starts at the kept 40%
        GameRun.Tap("Dungeon");
        GameRun.Tap("obj_DuType7");
        GameRun.Frames(() => Player.Screen().Contains("jingbi \"1000\""));
        GameRun.Tap("dianjiBT#2");
        GameRun.Tap("TiaozhanBT");
        GameRun.Tap("CampFight");
        GameRun.Frames(() => lgByUseBattleScene.inst != null && Scene.pkRole == Callbacks.YuanzhenManager.Ins.GetPkOpponent(2).thispkPlayer && xdBaseRoleLogic.mainPlayer);
        // The lower bound allows for rounding in the kept hit points.
        Assert.InRange(xdBaseRoleLogic.mainPlayer.propIO.B(RoleProperty.rpHealth) / xdBaseRoleLogic.mainPlayer.propIO.A(RoleProperty.rpHealth), 0.39f, 0.4f);
    }

    [Fact]
    public void TrialPaysEachBatchOfWavesAndCountsTheDaysRuns()
    {
        if (GameRun.Isolate()) return;
        GameServer.Player me = NewRole(20);
        GameRun.Tap("Dungeon");
        GameRun.Tap("obj_DuType6");                             // trial: its area and the runs left today
        GameRun.Frames(() => Player.Screen().Contains("AreaLabel \"试炼之地 3/3\""));
        GameRun.Tap("ChallengeButton");
        GameRun.Frames(() => Scene.duType == 6);
        // Batch rewards come at waves 5 and 10.
        Assert.Equal(new List<int> { 5, 10 }, App.Inventory.TrialManager.Ins.list_batch_award);   // every fifth of the map's ten waves
        int coin = me.Coin;
        GameRun.Frames(() => lgByUseBattleScene.inst != null && lgByUseBattleScene.inst.paused, 90);   // a level-20 role's auto fight beats
                                                                // the ten waves: trial/waveOver after waves 5 and 10, then trial/over
        GameRun.Frames(() => App.Inventory.TrialManager.Ins.reward != null && App.Inventory.TrialManager.Ins.reward.exp > 0);
        Assert.Equal(coin + 2000, me.Coin);
        Assert.Equal(100, me.Exp);
        // Three runs a day, with one spent, leaves 2.
        Assert.Equal(2, App.Inventory.TrialManager.Ins.LeftTimes(App.Inventory.TrialManager.Ins.list_ZY[0]));
        GameRun.Frames(() => Player.Screen().Contains("labExp \"100\""));   // the win dialog: what the run gave
        Assert.Contains("labCoin \"2000\"", Player.Screen());
        GameRun.Tap("BT_Next");                                 // the trial tab again: the runs left
        GameRun.Frames(() => Player.Screen().Contains("AreaLabel \"试炼之地 2/3\""));
    }

    [Fact]
    public void OtherPlayersViewShowsTheirHeroesAndTheFriendRequestAndSparReachThem()
    {
        if (GameRun.Isolate()) return;
        GameServer.Player rival = Rival(40);
        rival.Heroes.Add(new Dictionary<string, object> { ["uuid"] = rival.Id + "_1", ["id"] = GameRun.Server.Config.Int("SELECT role_id FROM Tavern LIMIT 1"),
            ["level"] = 5, ["exp"] = 0, ["qlevel"] = 0, ["create_time"] = 0, ["skill"] = new object[0] });
        // Day number is seconds / 86400, so the today counters apply to this day.
        rival.Day = GameServer.Player.Now() / 86400;
        rival.Today["bfToday"] = 1;                             // on today's battlefield board: matched first
        GameServer.Player me = NewRole(40);
        GameRun.Frames(() => FriendManager.Ins.is_init);
        ToBattlefieldMatch();
        GameRun.Tap("FoeName");                                 // the opponent's view: the player and their heroes
        GameRun.Frames(() => GameObject.Find("RoleWatch") != null);
        Assert.Equal(rival.Name, uiRoleWatchMag.inst.playerListDB[0].nickName);
        Assert.Equal(5, uiRoleWatchMag.inst.playerListDB[1].lvl);
        GameRun.Tap("applyFriendBtn");                          // the friend request reaches the other account
        GameRun.Frames(() => rival.Invites.Contains(me.Id));
        // The rival accepts on the server as their own game would.
        Assert.Equal(0, Send(rival, "friend", "processInvitation", me.Id + ",1"));
        RequestApi.InitUnion();
        GameRun.Frames(() => FriendManager.Ins.B(rival.Id));
        GameRun.Tap("FoeName");                                 // a friend now: a friendly spar against them
        GameRun.Tap("FightFriendBtn");
        GameRun.Frames(() => Scene.duType == 7);
        Assert.Equal(rival.Id, ((WorldPlayer)Scene.pkRole).world_uuid);
        WinFight();                                             // the spar's end, back to the menu
        GameRun.Frames(() => GameObject.Find("BT_Next") != null);
        GameRun.Tap("BT_Next");
        GameRun.Tap("deleteFriendBtn");                         // and the friend removed on both sides
        GameRun.Tap("ConfirmButton");
        GameRun.Frames(() => !rival.Friends.Contains(me.Id));
    }

    [Fact]
    public void ArenaRefusesWhileCoolingDownAndWithoutAttemptsLeft()
    {
        if (GameRun.Isolate()) return;
        GameServer.Player rival = Rival(20);
        GameServer.Player me = NewRole(20);
        // The cooldown is set 600 s ahead of now.
        me.ArenaCd = GameServer.Player.Now() + 600;             // a fight has just ended
        ChallengeInArena(rival);
        GameRun.Frames(() => Player.Screen().Contains("挑战冷却中"));
        Assert.Equal(0, Scene.duType);
        for (int i = 0; i < 5; i++)                             // the day's attempts spent
        {
            // Each fight sets a new cooldown, so it is cleared before every start.
            me.ArenaCd = 0;
            Assert.Equal(0, Send(me, "arena", "start", rival.Id.ToString()));
            Assert.Equal(0, Send(me, "arena", "over", rival.Id + ",0"));
        }
        me.ArenaCd = 0;
        // No attempt is left, so the start is refused.
        Assert.Equal(2, Send(me, "arena", "start", rival.Id.ToString()));
        ArenaCallbacks.Ins.D();
        GameRun.Frames(() => ArenaCallbacks.Ins.curFightTimes == 0);
        GameRun.Tap("EnterButton");                             // no attempt left: buying the day's attempts again
        GameRun.Tap("ConfirmButton");
        // Buying again restores 5 attempts.
        GameRun.Frames(() => ArenaCallbacks.Ins.curFightTimes == 5);
        Assert.Equal(50, me.Diamond);
        Assert.Equal(2, Send(me, "arena", "resetBattleCount", ""));   // one purchase a day at vip 0
    }

    [Fact]
    public void ModesBelowTheirLevelStayLocked()
    {
        if (GameRun.Isolate()) return;
        GameServer.Player me = NewRole(10);
        GameRun.Tap("Menu/PVP");
        GameRun.Frames(() => Player.Screen().Contains("竞技场15级开放"));
        Assert.Null(GameObject.Find("EnterButton"));
        GameRun.Tap("Dungeon");
        GameRun.Tap("obj_DuType0");                             // grey tabs: their opening level
        GameRun.Frames(() => Player.Screen().Contains("角斗场30级开放"));
        GameRun.Tap("obj_DuType6");
        GameRun.Frames(() => Player.Screen().Contains("试炼20级开放"));
        // Battlefield and trial are refused on the server too, not only hidden in the client.
        Assert.Equal(1, Send(me, "battlefield", "match", ""));
        Assert.Equal(2, Send(me, "trial", "start", "1"));
    }
}

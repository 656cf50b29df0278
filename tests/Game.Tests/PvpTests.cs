using System;
using System.Collections.Generic;
using System.Linq;
using App.GameFlags;
using Battle;
using BattleModel;
using UnityEngine;
using Xunit;

// J17 arena, J18 battlefield ladder, J14 expedition, J13 trial, J19 viewing another player (spar, friend)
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
        GameServer.Player o = GameRun.Server.Players.ForAccount(-new System.Random().Next(1, int.MaxValue));
        object[] role = GameRun.Server.Config.Rows("SELECT quality, star FROM role WHERE real_id=1 AND role_type=1 ORDER BY quality LIMIT 1")[0];
        o.Role = 1; o.Name = "r" + o.Id; o.Level = level; o.Quality = Convert.ToInt32(role[0]); o.Star = Convert.ToInt32(role[1]);
        Send(o, "arena", "init", "");
        return o;
    }

    // a request straight to the stand-in as the other account's game would send it
    static int Send(GameServer.Player p, string module, string action, string param)
    {
        string pack = "[{\"RequestId\":1,\"Module\":\"" + module + "\",\"Action\":\"" + action + "\",\"Param\":\"" + param + "\"}]";
        var answer = (Dictionary<string, object>)GameRun.Server.Requests.Unpack(p, pack);
        return (int)((Dictionary<string, object>)((List<object>)answer["d"])[0])["r"];
    }

    static MainGameLogic Scene { get { return GameObject.Find("MainGameLogic").GetComponent<MainGameLogic>(); } }

    // the arena's opponents after "challenge", the rival's row challenged through the formation
    static void ChallengeInArena(GameServer.Player rival)
    {
        GameRun.Tap("Menu/PVP");
        GameRun.Frames(() => ArenaCallbacks.Ins.is_init_net && GameObject.Find("EnterButton") != null);
        GameRun.Tap("EnterButton");
        GameRun.Frames(() => ArenaCallbacks.Ins.list_pkPlayer.Exists(w => w.world_uuid == rival.Id));
        GameRun.Tap("Fight" + ArenaCallbacks.Ins.list_pkPlayer.FindIndex(w => w.world_uuid == rival.Id));
        GameRun.Tap("CampFight");
    }

    [Fact]
    public void ArenaWinOverABetterPlacedPlayerTakesTheirPlace()
    {
        if (GameRun.Isolate()) return;
        GameServer.Player rival = Rival(20);
        GameServer.Player me = NewRole(20);
        int theirs = rival.ArenaRank;
        ChallengeInArena(rival);
        GameRun.Frames(() => Scene.duType == 2);
        Assert.Equal(rival.Id, ((WorldPlayer)Scene.pkRole).world_uuid);
        RequestApi.FinishArenaBattle(rival.Id, 1, 0);           // the scene's end: won
        GameRun.Frames(() => ArenaCallbacks.Ins.curRank == theirs);
        Assert.True(rival.ArenaRank > theirs);
        Assert.Equal(1, ArenaCallbacks.Ins.continueWinTimes);
        Assert.Equal(ArenaCallbacks.Ins.fightTimesMax - 1, ArenaCallbacks.Ins.curFightTimes);
        Assert.Equal(20, ArenaCallbacks.Ins.lastResult.reward.merit);
        Assert.Empty(PlayerLoop.Errors);
    }
}

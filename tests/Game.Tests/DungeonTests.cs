using System.Linq;
using AiOrders;
using App.GameFlags;
using BattleModel;
using UnityEngine;
using Xunit;

// J8 browse the dungeon map, J9 start a stage, J12 buy stamina, coins and elite attempts with diamonds
public class DungeonTests
{
    // a new role at the main menu, its record on the server stand-in
    static GameServer.Player NewRole()
    {
        Player.Boot();
        RoleTests.CreateRole(LoginTests.NewEmail());
        GameRun.Frames(() => Attributes.DataLoader.Ins.is_init);
        return GameRun.Server.Players.Get(PlayerManager.Ins.theMe.world_id.ToString());
    }

    static void OpenStage(string cell)
    {
        GameRun.Tap("Dungeon");
        GameRun.Tap(cell);
        GameRun.Frames(() => Player.Screen().Contains("NameLabel \"幽暗森林(1-1)\""));
    }

    [Fact]
    public void TheMapShowsTheReachedStagesWithStarsAndTheStageInfo()
    {
        if (GameRun.Isolate()) return;
        GameServer.Player p = NewRole();
        p.Stars[101] = 2;
        GameRun.Tap("Dungeon");
        string screen = Player.Screen();
        Assert.Contains("BigDuName \"幽暗森林\"", screen);
        Assert.Contains("SmallDuPrefabNormal0", screen);
        Assert.DoesNotContain("SmallDuPrefabNormal1", screen);     // 1-2 is not reached yet
        OpenStage("SmallDuPrefabNormal0");
        screen = Player.Screen();
        Assert.Contains("NeedAPLabel \"6\"", screen);
        Assert.Contains("InfoLabel \"第1章第1关\"", screen);
    }

    [Fact]
    public void ChallengeSpendsTheStaminaAndEntersTheFight()
    {
        if (GameRun.Isolate()) return;
        GameServer.Player p = NewRole();
        OpenStage("SmallDuPrefabNormal0");
        GameRun.Tap("obj_Challenge");
        GameRun.Frames(() => LoginTests.Current is FightState);
        MainGameLogic logic = GameObject.Find("MainGameLogic").GetComponent<MainGameLogic>();
        GameRun.Frames(() => logic.battleInfo != null);
        Assert.Equal(101, ((BattleInfo)logic.battleInfo).ID);
        Assert.Equal(1, logic.duType);
        Assert.Equal(114, p.Sta);
        Assert.Equal(101, p.StartedMap);
    }
}
